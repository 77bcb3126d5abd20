/*
 * Reads a seven-column CSV table into Row objects that keep each cell as a string.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvEquipmentClaymoreProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string level;
		public string damage;
		public string ammo_count;
		public string ammo_size;
		public string speed;
		public string angle;
		public string reload_time;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// The first grid line is skipped as the header; a shorter line throws
	/// IndexOutOfRangeException, leaving the rows read so far in the list and isLoaded as it was.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.level = grid[i][0];
			row.damage = grid[i][1];
			row.ammo_count = grid[i][2];
			row.ammo_size = grid[i][3];
			row.speed = grid[i][4];
			row.angle = grid[i][5];
			row.reload_time = grid[i][6];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
