/*
 * Reads a seven-column CSV table, an index followed by three text and size pairs, into Row objects
 * of string cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvLanguageDataProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string index;
		public string kr;
		public string kr_size;
		public string en;
		public string en_size;
		public string jp;
		public string jp_size;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// Skips the header line; a line with fewer than seven cells throws and leaves isLoaded
	/// unchanged.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.index = grid[i][0];
			row.kr = grid[i][1];
			row.kr_size = grid[i][2];
			row.en = grid[i][3];
			row.en_size = grid[i][4];
			row.jp = grid[i][5];
			row.jp_size = grid[i][6];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
