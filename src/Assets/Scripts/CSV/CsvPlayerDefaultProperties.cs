/*
 * Loads a sixteen-column CSV table into rows of raw strings and answers lookups on any column.
 * Load clears the list, parses the text with CsvParser2, skips grid row 0 as a header and copies
 * the cells by fixed position. IsLoaded becomes true only after every row is copied. Each Find_
 * method returns the first row in load order whose column equals the argument exactly. Each
 * FindAll_ method returns a new list of every such row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvPlayerDefaultProperties {
	/// <summary>
	/// Load and every lookup share this list. GetRowList hands out this same list, so a caller that
	/// edits it changes what the lookups see.
	/// </summary>
	private List<Row> rowList = new List<Row>();

	/// <summary>
	/// Set only at the end of Load and never reset, so after one successful load it stays true even
	/// while a later Load is refilling the list.
	/// </summary>
	private bool isLoaded = false;

	/// <summary>
	/// Every cell is kept as the raw grid string and nothing is parsed to a number, so callers must
	/// convert values, and "5" and "05" never match each other in lookups.
	/// </summary>
	public class Row {
		public string index;
		public string level;
		public string currency;
		public string gems;
		public string rifle_index;
		public string heavy_index;
		public string machine_index;
		public string language;
		public string background_music;
		public string sound_effect;
		public string claymore_cost;
		public string flame_cost;
		public string increase_claymore_cost;
		public string increase_flame_cost;
		public string perfect_clear_gems;
		public string version_info;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	public void Load(TextAsset csv) {
		// Clearing first lets Load be called again without duplicating rows.
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		// Starting at 1 skips the header row, so a grid holding only a header yields zero rows.
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			// Columns are fixed by position, not by header name. A row with fewer than sixteen
			// cells throws IndexOutOfRangeException, which leaves the earlier rows in the list and
			// isLoaded unchanged.
			row.index = grid[i][0];
			row.level = grid[i][1];
			row.currency = grid[i][2];
			row.gems = grid[i][3];
			row.rifle_index = grid[i][4];
			row.heavy_index = grid[i][5];
			row.machine_index = grid[i][6];
			row.language = grid[i][7];
			row.background_music = grid[i][8];
			row.sound_effect = grid[i][9];
			row.claymore_cost = grid[i][10];
			row.flame_cost = grid[i][11];
			row.increase_claymore_cost = grid[i][12];
			row.increase_flame_cost = grid[i][13];
			row.perfect_clear_gems = grid[i][14];
			row.version_info = grid[i][15];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
	
	public int NumRows() {
		return this.rowList.Count;
	}
	
	public Row GetAt(int i) {
		// An index at or past Count returns null: with 2 rows, GetAt(2) is null. A negative index
		// reaches the list indexer, which throws.
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}
	
	/// <summary>
	/// String == is an ordinal, case-sensitive comparison, and no match gives null.
	/// </summary>
	public Row Find_index(string find) {
		return this.rowList.Find(x => x.index == find);
	}

	/// <summary>
	/// Returns a fresh list, which is empty when nothing matches.
	/// </summary>
	public List<Row> FindAll_index(string find) {
		return this.rowList.FindAll(x => x.index == find);
	}
	
	public Row Find_level(string find) {
		return this.rowList.Find(x => x.level == find);
	}

	public List<Row> FindAll_level(string find) {
		return this.rowList.FindAll(x => x.level == find);
	}
	
	public Row Find_currency(string find) {
		return this.rowList.Find(x => x.currency == find);
	}

	public List<Row> FindAll_currency(string find) {
		return this.rowList.FindAll(x => x.currency == find);
	}
	
	public Row Find_gems(string find) {
		return this.rowList.Find(x => x.gems == find);
	}

	public List<Row> FindAll_gems(string find) {
		return this.rowList.FindAll(x => x.gems == find);
	}
	
	public Row Find_rifle_index(string find) {
		return this.rowList.Find(x => x.rifle_index == find);
	}

	public List<Row> FindAll_rifle_index(string find) {
		return this.rowList.FindAll(x => x.rifle_index == find);
	}
	
	public Row Find_heavy_index(string find) {
		return this.rowList.Find(x => x.heavy_index == find);
	}

	public List<Row> FindAll_heavy_index(string find) {
		return this.rowList.FindAll(x => x.heavy_index == find);
	}
	
	public Row Find_machine_index(string find) {
		return this.rowList.Find(x => x.machine_index == find);
	}

	public List<Row> FindAll_machine_index(string find) {
		return this.rowList.FindAll(x => x.machine_index == find);
	}
	
	public Row Find_language(string find) {
		return this.rowList.Find(x => x.language == find);
	}

	public List<Row> FindAll_language(string find) {
		return this.rowList.FindAll(x => x.language == find);
	}
	
	public Row Find_background_music(string find) {
		return this.rowList.Find(x => x.background_music == find);
	}

	public List<Row> FindAll_background_music(string find) {
		return this.rowList.FindAll(x => x.background_music == find);
	}
	
	public Row Find_sound_effect(string find) {
		return this.rowList.Find(x => x.sound_effect == find);
	}

	public List<Row> FindAll_sound_effect(string find) {
		return this.rowList.FindAll(x => x.sound_effect == find);
	}
	
	public Row Find_claymore_cost(string find) {
		return this.rowList.Find(x => x.claymore_cost == find);
	}

	public List<Row> FindAll_claymore_cost(string find) {
		return this.rowList.FindAll(x => x.claymore_cost == find);
	}
	
	public Row Find_flame_cost(string find) {
		return this.rowList.Find(x => x.flame_cost == find);
	}

	public List<Row> FindAll_flame_cost(string find) {
		return this.rowList.FindAll(x => x.flame_cost == find);
	}
	
	public Row Find_increase_claymore_cost(string find) {
		return this.rowList.Find(x => x.increase_claymore_cost == find);
	}

	public List<Row> FindAll_increase_claymore_cost(string find) {
		return this.rowList.FindAll(x => x.increase_claymore_cost == find);
	}
	
	public Row Find_increase_flame_cost(string find) {
		return this.rowList.Find(x => x.increase_flame_cost == find);
	}

	public List<Row> FindAll_increase_flame_cost(string find) {
		return this.rowList.FindAll(x => x.increase_flame_cost == find);
	}
	
	public Row Find_perfect_clear_gems(string find) {
		return this.rowList.Find(x => x.perfect_clear_gems == find);
	}

	public List<Row> FindAll_perfect_clear_gems(string find) {
		return this.rowList.FindAll(x => x.perfect_clear_gems == find);
	}
	
	public Row Find_version_info(string find) {
		return this.rowList.Find(x => x.version_info == find);
	}

	public List<Row> FindAll_version_info(string find) {
		return this.rowList.FindAll(x => x.version_info == find);
	}
}
