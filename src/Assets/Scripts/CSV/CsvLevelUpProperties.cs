/*
 * Reads a four-column CSV table into Row objects of string cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvLevelUpProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string level;
		public string max_hp;
		public string req_exp;
		public string gems;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	/// <summary>
	/// This is the live list, so a later Load clears what callers already hold.
	/// </summary>
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// The first line is skipped as the header.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.level = grid[i][0];
			row.max_hp = grid[i][1];
			row.req_exp = grid[i][2];
			row.gems = grid[i][3];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
