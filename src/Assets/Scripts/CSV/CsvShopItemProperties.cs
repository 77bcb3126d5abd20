/*
 * Holds a six-column CSV table as rows of strings and lets callers search on any column. Load
 * clears any earlier rows, parses the text with CsvParser2, drops grid row 0 as a header and
 * copies the cells by position, then sets isLoaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvShopItemProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	/// <summary>
	/// The two cost columns and amount stay strings, so callers must parse them, and lookups
	/// compare the text exactly.
	/// </summary>
	public class Row {
		public string index;
		public string name;
		public string buy_type;
		public string buy_cost_kr;
		public string buy_cost_en;
		public string amount;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	/// <summary>
	/// Returns the live list rather than a copy, so edits by a caller affect later lookups.
	/// </summary>
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		// A row with fewer than six cells throws IndexOutOfRangeException here.
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.index = grid[i][0];
			row.name = grid[i][1];
			row.buy_type = grid[i][2];
			row.buy_cost_kr = grid[i][3];
			row.buy_cost_en = grid[i][4];
			row.amount = grid[i][5];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
	
	public int NumRows() {
		return this.rowList.Count;
	}
	
	public Row GetAt(int i) {
		// With 3 rows, GetAt(3) returns null while GetAt(-1) throws from the indexer.
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}
	
	public Row Find_index(string find) {
		return this.rowList.Find(x => x.index == find);
	}

	public List<Row> FindAll_index(string find) {
		return this.rowList.FindAll(x => x.index == find);
	}
	
	/// <summary>
	/// Returns the first match by exact ordinal string equality, or null.
	/// </summary>
	public Row Find_name(string find) {
		return this.rowList.Find(x => x.name == find);
	}

	public List<Row> FindAll_name(string find) {
		return this.rowList.FindAll(x => x.name == find);
	}
	
	public Row Find_buy_type(string find) {
		return this.rowList.Find(x => x.buy_type == find);
	}

	public List<Row> FindAll_buy_type(string find) {
		return this.rowList.FindAll(x => x.buy_type == find);
	}
	
	public Row Find_buy_cost_kr(string find) {
		return this.rowList.Find(x => x.buy_cost_kr == find);
	}

	public List<Row> FindAll_buy_cost_kr(string find) {
		return this.rowList.FindAll(x => x.buy_cost_kr == find);
	}
	
	public Row Find_buy_cost_en(string find) {
		return this.rowList.Find(x => x.buy_cost_en == find);
	}

	public List<Row> FindAll_buy_cost_en(string find) {
		return this.rowList.FindAll(x => x.buy_cost_en == find);
	}
	
	public Row Find_amount(string find) {
		return this.rowList.Find(x => x.amount == find);
	}

	public List<Row> FindAll_amount(string find) {
		return this.rowList.FindAll(x => x.amount == find);
	}
}
