/*
 * Keeps a five-column CSV table as rows of raw strings, with first-match and all-match searches
 * for each column. Load clears the list, parses the text with CsvParser2, skips grid row 0 and
 * copies the cells by position before setting isLoaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvStageBackgroundThemeProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	/// <summary>
	/// background_index_array and object_index_array are each kept as one unsplit string, so a
	/// Find_ on them must be given the whole cell text, not a single element.
	/// </summary>
	public class Row {
		public string stage_index;
		public string background_index_array;
		public string object_index_array;
		public string barricade_index;
		public string overlay_color;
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
		// Every grid row after the first becomes a row. A row with fewer than five cells throws
		// and stops the load with isLoaded unchanged.
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.stage_index = grid[i][0];
			row.background_index_array = grid[i][1];
			row.object_index_array = grid[i][2];
			row.barricade_index = grid[i][3];
			row.overlay_color = grid[i][4];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
	
	public int NumRows() {
		return this.rowList.Count;
	}
	
	public Row GetAt(int i) {
		// An index past the end returns null instead of throwing, but a negative index still
		// throws.
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}
	
	public Row Find_stage_index(string find) {
		return this.rowList.Find(x => x.stage_index == find);
	}

	/// <summary>
	/// Returns a new list, which is empty when no row matches.
	/// </summary>
	public List<Row> FindAll_stage_index(string find) {
		return this.rowList.FindAll(x => x.stage_index == find);
	}
	
	public Row Find_background_index_array(string find) {
		return this.rowList.Find(x => x.background_index_array == find);
	}

	public List<Row> FindAll_background_index_array(string find) {
		return this.rowList.FindAll(x => x.background_index_array == find);
	}
	
	public Row Find_object_index_array(string find) {
		return this.rowList.Find(x => x.object_index_array == find);
	}

	public List<Row> FindAll_object_index_array(string find) {
		return this.rowList.FindAll(x => x.object_index_array == find);
	}
	
	public Row Find_barricade_index(string find) {
		return this.rowList.Find(x => x.barricade_index == find);
	}

	public List<Row> FindAll_barricade_index(string find) {
		return this.rowList.FindAll(x => x.barricade_index == find);
	}
	
	public Row Find_overlay_color(string find) {
		return this.rowList.Find(x => x.overlay_color == find);
	}

	public List<Row> FindAll_overlay_color(string find) {
		return this.rowList.FindAll(x => x.overlay_color == find);
	}
}
