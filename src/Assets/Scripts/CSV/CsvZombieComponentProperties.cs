/*
 * Reads a seven-column CSV table into Row objects that keep each cell as a string.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvZombieComponentProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string type;
		public string move;
		public string hp;
		public string size;
		public string look;
		public string die;
		public string special;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// Skips the header line; a line with fewer than seven cells throws IndexOutOfRangeException,
	/// and isLoaded keeps its earlier value.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.type = grid[i][0];
			row.move = grid[i][1];
			row.hp = grid[i][2];
			row.size = grid[i][3];
			row.look = grid[i][4];
			row.die = grid[i][5];
			row.special = grid[i][6];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
