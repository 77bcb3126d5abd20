/*
 * Reads a five-column CSV table into Row objects that keep each cell as a string.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvEquipmentFlameProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string level;
		public string damage;
		public string damage_count;
		public string tick_interval;
		public string reload_time;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// The header line is skipped, and the list is emptied first, so a second call replaces the
	/// rows instead of adding to them.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.level = grid[i][0];
			row.damage = grid[i][1];
			row.damage_count = grid[i][2];
			row.tick_interval = grid[i][3];
			row.reload_time = grid[i][4];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
