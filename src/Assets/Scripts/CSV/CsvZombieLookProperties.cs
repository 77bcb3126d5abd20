/*
 * Reads a seven-column CSV table into Row objects that keep each cell as a string.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvZombieLookProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string index;
		public string image_index_array;
		public string behaviour;
		public string costume;
		public string costume_variation;
		public string state;
		public string state_variation;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// The first grid line is skipped as the header; a shorter line throws
	/// IndexOutOfRangeException, leaving the rows read so far and isLoaded as it was.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.index = grid[i][0];
			row.image_index_array = grid[i][1];
			row.behaviour = grid[i][2];
			row.costume = grid[i][3];
			row.costume_variation = grid[i][4];
			row.state = grid[i][5];
			row.state_variation = grid[i][6];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
