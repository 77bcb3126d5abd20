/*
 * Keeps a two-column CSV table as rows of strings and offers linear lookups. Load parses the text
 * with CsvParser2, skips grid row 0 as a header and maps the columns by position, and the lookups
 * scan the rows in load order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvPauseTipProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string index;
		public string language_index;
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
			row.index = grid[i][0];
			row.language_index = grid[i][1];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
	
	public int NumRows() {
		return this.rowList.Count;
	}
	
	public Row GetAt(int i) {
		// An index at or past Count returns null, but a negative index still reaches the list
		// indexer, which throws.
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}
	
	public Row Find_index(string find) {
		// Returns the first match in load order, or null if none matches.
		return this.rowList.Find(x => x.index == find);
	}

	public List<Row> FindAll_index(string find) {
		return this.rowList.FindAll(x => x.index == find);
	}
	
	public Row Find_language_index(string find) {
		return this.rowList.Find(x => x.language_index == find);
	}

	public List<Row> FindAll_language_index(string find) {
		return this.rowList.FindAll(x => x.language_index == find);
	}
}
