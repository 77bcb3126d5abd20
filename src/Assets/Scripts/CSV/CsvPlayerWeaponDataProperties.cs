/*
 * Loads a four-column CSV table into rows of strings and searches it by any column. Load clears
 * the list, parses the text with CsvParser2, skips grid row 0 and reads columns 0 to 3 by
 * position. A shorter row throws before isLoaded is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvPlayerWeaponDataProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string weapon_type;
		public string index;
		public string image_index;
		public string weapon_above;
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
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.weapon_type = grid[i][0];
			row.index = grid[i][1];
			row.image_index = grid[i][2];
			row.weapon_above = grid[i][3];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
	
	public int NumRows() {
		return this.rowList.Count;
	}
	
	public Row GetAt(int i) {
		// Indexes at or past Count return null, while negative ones throw from the list indexer.
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}
	
	/// <summary>
	/// Returns the first row in load order whose weapon_type matches exactly, or null. The FindAll_
	/// variants return every match in a new list.
	/// </summary>
	public Row Find_weapon_type(string find) {
		return this.rowList.Find(x => x.weapon_type == find);
	}

	public List<Row> FindAll_weapon_type(string find) {
		return this.rowList.FindAll(x => x.weapon_type == find);
	}
	
	public Row Find_index(string find) {
		return this.rowList.Find(x => x.index == find);
	}

	public List<Row> FindAll_index(string find) {
		return this.rowList.FindAll(x => x.index == find);
	}
	
	public Row Find_image_index(string find) {
		return this.rowList.Find(x => x.image_index == find);
	}

	public List<Row> FindAll_image_index(string find) {
		return this.rowList.FindAll(x => x.image_index == find);
	}
	
	public Row Find_weapon_above(string find) {
		return this.rowList.Find(x => x.weapon_above == find);
	}

	public List<Row> FindAll_weapon_above(string find) {
		return this.rowList.FindAll(x => x.weapon_above == find);
	}
}
