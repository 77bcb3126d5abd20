/*
 * Reads a thirteen-column CSV table into Row objects whose fields keep every cell as an unparsed
 * string; IsLoaded reports whether a Load has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvZombieWaveProperties {
	private List<Row> rowList = new List<Row>();

	private bool isLoaded = false;

	public class Row {
		public string index;
		public string total_line_num;
		public string standard_hp;
		public string standard_curruncy;
		public string appear_method;
		public string appear_type;
		public string boss_type;
		public string boss_line_type;
		public string boss_standard_hp;
		public string hp_percentage;
		public string currency_percentage;
		public string reward;
		public string stage_index;
	};
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	/// <summary>
	/// This is the live list, not a copy, so a later Load empties what callers hold.
	/// </summary>
	public List<Row> GetRowList() {
		return this.rowList;
	}
	
	/// <summary>
	/// The first grid line is skipped as the header; any later line with fewer than thirteen cells
	/// throws IndexOutOfRangeException, leaving the rows read so far and isLoaded unchanged.
	/// </summary>
	public void Load(TextAsset csv) {
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		for (int i = 1; i < grid.Length; ++i) {
			Row row = new Row();
			row.index = grid[i][0];
			row.total_line_num = grid[i][1];
			row.standard_hp = grid[i][2];
			row.standard_curruncy = grid[i][3];
			row.appear_method = grid[i][4];
			row.appear_type = grid[i][5];
			row.boss_type = grid[i][6];
			row.boss_line_type = grid[i][7];
			row.boss_standard_hp = grid[i][8];
			row.hp_percentage = grid[i][9];
			row.currency_percentage = grid[i][10];
			row.reward = grid[i][11];
			row.stage_index = grid[i][12];
			this.rowList.Add(row);
		}
		this.isLoaded = true;
	}
}
