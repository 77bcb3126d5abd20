/*
 * Stores a two-column CSV table as rows of strings. Load reads it through CsvParser2 with grid row
 * 0 skipped, and the lookups search it linearly by either column.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvWeaponBulletProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string ammo_type;
		public string image_index;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		// Each row must have at least two cells, or the index throws.
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.ammo_type = grid[i][0];
			row.image_index = grid[i][1];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
	
	public int NumRows() {
		return this.rowList.Count;
	}
	
	public Row GetAt(int i) {
		// With 4 rows, GetAt(4) returns null and GetAt(-1) throws.
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}
	
	public Row Find_ammo_type(string find) {
		return this.rowList.Find(x => x.ammo_type == find);
	}

	public List<Row> FindAll_ammo_type(string find) {
		return this.rowList.FindAll(x => x.ammo_type == find);
	}
	
	/// <summary>
	/// Exact, case-sensitive match that returns the first row in load order, or null.
	/// </summary>
	public Row Find_image_index(string find) {
		return this.rowList.Find(x => x.image_index == find);
	}

	public List<Row> FindAll_image_index(string find) {
		return this.rowList.FindAll(x => x.image_index == find);
	}
}
