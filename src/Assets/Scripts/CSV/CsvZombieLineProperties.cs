/*
 * Reads a four-column CSV table into Row objects of string cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvZombieLineProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string line_type;
		public string random;
		public string zmb_type;
		public string line_num;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	/// <summary>
	/// This is the live list, so a later Load clears what callers hold; the header line is never in
	/// it.
	/// </summary>
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.line_type = grid[i][0];
			row.random = grid[i][1];
			row.zmb_type = grid[i][2];
			row.line_num = grid[i][3];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
