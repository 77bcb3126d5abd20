/*
 * Reads a CSV text asset into an in-memory list of rows and answers exact-match lookups on any of
 * its columns. Load clears and refills the shared rowList, then sets isLoaded; every getter and
 * search reads that same list, so results are empty until Load has run. Each Row keeps a weapon
 * type, an index and 25 type/cost pairs, all as raw strings taken from fixed column positions,
 * with no numeric conversion. Find methods return the first matching row in file order or null,
 * and FindAll methods return a new list that is empty when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class CsvWeaponUpgradeProperties
{
	/// <summary>
	/// Load fills these fields by position: weapon_type from column 0, index from column 1, and
	/// pair n from columns 2+2n (type) and 3+2n (cost), so type_10 comes from column 22 and cost_10
	/// from column 23.
	/// </summary>
	public class Row
	{
		/// <summary>
		/// Not required to be unique: several rows can carry the same value, which is why
		/// FindAll_weapon_type exists next to Find_weapon_type.
		/// </summary>
		public string weapon_type;
		public string index;
		/// <summary>
		/// First of the 25 type/cost pairs, read from columns 2 and 3; the remaining pairs follow
		/// in the same step of two columns.
		/// </summary>
		public string type_0;
		public string cost_0;
		public string type_1;
		public string cost_1;
		public string type_2;
		public string cost_2;
		public string type_3;
		public string cost_3;
		public string type_4;
		public string cost_4;
		public string type_5;
		public string cost_5;
		public string type_6;
		public string cost_6;
		public string type_7;
		public string cost_7;
		public string type_8;
		public string cost_8;
		public string type_9;
		public string cost_9;
		public string type_10;
		public string cost_10;
		public string type_11;
		public string cost_11;
		public string type_12;
		public string cost_12;
		public string type_13;
		public string cost_13;
		public string type_14;
		public string cost_14;
		public string type_15;
		public string cost_15;
		public string type_16;
		public string cost_16;
		public string type_17;
		public string cost_17;
		public string type_18;
		public string cost_18;
		public string type_19;
		public string cost_19;
		public string type_20;
		public string cost_20;
		public string type_21;
		public string cost_21;
		public string type_22;
		public string cost_22;
		public string type_23;
		public string cost_23;
		public string type_24;
		/// <summary>
		/// Read from column 51, the highest column Load touches, so every data line must have at
		/// least 52 cells.
		/// </summary>
		public string cost_24;
	}
	/// <summary>
	/// Shared by every method in the class; GetRowList hands out this same instance, so a caller
	/// that edits it also changes what GetAt and the Find methods see.
	/// </summary>
	private List<Row> rowList = new List<Row>();
	/// <summary>
	/// Becomes true only at the end of a Load that finishes, and nothing sets it back to false, so
	/// it stays true across later reloads.
	/// </summary>
	private bool isLoaded = false;
	public bool IsLoaded()
	{
		return isLoaded;
	}
	/// <summary>
	/// Returns the live list, not a copy, so its contents change when Load runs again.
	/// </summary>
	public List<Row> GetRowList()
	{
		return rowList;
	}
	/// <summary>
	/// Replaces the current contents with the rows of the given asset; calling it twice with the
	/// same asset leaves one set of rows, not two.
	/// </summary>
	public void Load(TextAsset csv)
	{
		// Clearing first makes a reload replace the rows instead of appending to them. If a later
		// step throws, the list keeps only the rows added before the failure.
		rowList.Clear();
		// The grid is indexed as grid[line][column]; Load reads it only by those two indices.
		string[][] grid = CsvParser2.Parse(csv.text);
		// Starting at 1 skips grid[0], the header line. With a header-only grid of length 1 the
		// loop never runs, the list stays empty and isLoaded still becomes true.
		for(int i = 1 ; i < grid.Length ; i++)
		{
			Row row = new Row();
			row.weapon_type = grid[ i ] [ 0 ];
			row.index = grid[ i ] [ 1 ];
			// Pair mapping traced for n = 0: type at 2 + 2×0 = 2, cost at 3 + 2×0 = 3; every later
			// pair moves two columns to the right.
			row.type_0 = grid[ i ] [ 2 ];
			row.cost_0 = grid[ i ] [ 3 ];
			row.type_1 = grid[ i ] [ 4 ];
			row.cost_1 = grid[ i ] [ 5 ];
			row.type_2 = grid[ i ] [ 6 ];
			row.cost_2 = grid[ i ] [ 7 ];
			row.type_3 = grid[ i ] [ 8 ];
			row.cost_3 = grid[ i ] [ 9 ];
			row.type_4 = grid[ i ] [ 10 ];
			row.cost_4 = grid[ i ] [ 11 ];
			row.type_5 = grid[ i ] [ 12 ];
			row.cost_5 = grid[ i ] [ 13 ];
			row.type_6 = grid[ i ] [ 14 ];
			row.cost_6 = grid[ i ] [ 15 ];
			row.type_7 = grid[ i ] [ 16 ];
			row.cost_7 = grid[ i ] [ 17 ];
			row.type_8 = grid[ i ] [ 18 ];
			row.cost_8 = grid[ i ] [ 19 ];
			row.type_9 = grid[ i ] [ 20 ];
			row.cost_9 = grid[ i ] [ 21 ];
			row.type_10 = grid[ i ] [ 22 ];
			row.cost_10 = grid[ i ] [ 23 ];
			row.type_11 = grid[ i ] [ 24 ];
			row.cost_11 = grid[ i ] [ 25 ];
			row.type_12 = grid[ i ] [ 26 ];
			row.cost_12 = grid[ i ] [ 27 ];
			row.type_13 = grid[ i ] [ 28 ];
			row.cost_13 = grid[ i ] [ 29 ];
			row.type_14 = grid[ i ] [ 30 ];
			row.cost_14 = grid[ i ] [ 31 ];
			row.type_15 = grid[ i ] [ 32 ];
			row.cost_15 = grid[ i ] [ 33 ];
			row.type_16 = grid[ i ] [ 34 ];
			row.cost_16 = grid[ i ] [ 35 ];
			row.type_17 = grid[ i ] [ 36 ];
			row.cost_17 = grid[ i ] [ 37 ];
			row.type_18 = grid[ i ] [ 38 ];
			row.cost_18 = grid[ i ] [ 39 ];
			row.type_19 = grid[ i ] [ 40 ];
			row.cost_19 = grid[ i ] [ 41 ];
			row.type_20 = grid[ i ] [ 42 ];
			row.cost_20 = grid[ i ] [ 43 ];
			row.type_21 = grid[ i ] [ 44 ];
			row.cost_21 = grid[ i ] [ 45 ];
			row.type_22 = grid[ i ] [ 46 ];
			row.cost_22 = grid[ i ] [ 47 ];
			row.type_23 = grid[ i ] [ 48 ];
			row.cost_23 = grid[ i ] [ 49 ];
			// The last pair, n = 24, gives 2 + 48 = 50 and 3 + 48 = 51. A line with fewer cells
			// throws IndexOutOfRangeException on some field of this row, before this row is added.
			row.type_24 = grid[ i ] [ 50 ];
			row.cost_24 = grid[ i ] [ 51 ];
			rowList.Add(row);
		}
		// Set only after every line is copied, so an exception inside the loop leaves the flag as
		// it was.
		isLoaded = true;
	}
	/// <summary>
	/// Counts data rows only; the skipped header line is not included.
	/// </summary>
	public int NumRows()
	{
		return rowList.Count;
	}
	/// <summary>
	/// Returns null when i is at or past the end, for example GetAt(3) on three rows. A negative i
	/// passes the check and makes the list indexer throw ArgumentOutOfRangeException.
	/// </summary>
	public Row GetAt(int i)
	{
		if(rowList.Count <= i) return null;
		return rowList[ i ];
	}
	/// <summary>
	/// List.Find scans in file order and stops at the first row whose weapon_type equals find,
	/// returning null if none does. String == is an ordinal, case-sensitive comparison, so "Gun"
	/// and "gun" differ.
	/// </summary>
	public Row Find_weapon_type(string find)
	{
		return rowList.Find(x => x.weapon_type == find);
	}
	/// <summary>
	/// Builds a new list of every matching row in file order; changing that list does not touch
	/// rowList, but the Row objects in it are shared.
	/// </summary>
	public List<Row> FindAll_weapon_type(string find)
	{
		return rowList.FindAll(x => x.weapon_type == find);
	}
	/// <summary>
	/// The index is compared as text, so "01" does not match a row whose index is "1".
	/// </summary>
	public Row Find_index(string find)
	{
		return rowList.Find(x => x.index == find);
	}
	public List<Row> FindAll_index(string find)
	{
		return rowList.FindAll(x => x.index == find);
	}
	/// <summary>
	/// Same first-match search as the other Find methods, but on the type field of pair 0; each
	/// pair from 0 to 24 has its own Find and FindAll for type and cost.
	/// </summary>
	public Row Find_type_0(string find)
	{
		return rowList.Find(x => x.type_0 == find);
	}
	public List<Row> FindAll_type_0(string find)
	{
		return rowList.FindAll(x => x.type_0 == find);
	}
	/// <summary>
	/// Costs stay strings, so this matches text exactly: "100" does not find a row holding "100.0"
	/// or " 100".
	/// </summary>
	public Row Find_cost_0(string find)
	{
		return rowList.Find(x => x.cost_0 == find);
	}
	public List<Row> FindAll_cost_0(string find)
	{
		return rowList.FindAll(x => x.cost_0 == find);
	}
	/// <summary>
	/// Pair 1 lookups, on the fields read from columns 4 and 5.
	/// </summary>
	public Row Find_type_1(string find)
	{
		return rowList.Find(x => x.type_1 == find);
	}
	public List<Row> FindAll_type_1(string find)
	{
		return rowList.FindAll(x => x.type_1 == find);
	}
	public Row Find_cost_1(string find)
	{
		return rowList.Find(x => x.cost_1 == find);
	}
	public List<Row> FindAll_cost_1(string find)
	{
		return rowList.FindAll(x => x.cost_1 == find);
	}
	public Row Find_type_2(string find)
	{
		return rowList.Find(x => x.type_2 == find);
	}
	public List<Row> FindAll_type_2(string find)
	{
		return rowList.FindAll(x => x.type_2 == find);
	}
	public Row Find_cost_2(string find)
	{
		return rowList.Find(x => x.cost_2 == find);
	}
	public List<Row> FindAll_cost_2(string find)
	{
		return rowList.FindAll(x => x.cost_2 == find);
	}
	public Row Find_type_3(string find)
	{
		return rowList.Find(x => x.type_3 == find);
	}
	public List<Row> FindAll_type_3(string find)
	{
		return rowList.FindAll(x => x.type_3 == find);
	}
	public Row Find_cost_3(string find)
	{
		return rowList.Find(x => x.cost_3 == find);
	}
	public List<Row> FindAll_cost_3(string find)
	{
		return rowList.FindAll(x => x.cost_3 == find);
	}
	public Row Find_type_4(string find)
	{
		return rowList.Find(x => x.type_4 == find);
	}
	public List<Row> FindAll_type_4(string find)
	{
		return rowList.FindAll(x => x.type_4 == find);
	}
	public Row Find_cost_4(string find)
	{
		return rowList.Find(x => x.cost_4 == find);
	}
	public List<Row> FindAll_cost_4(string find)
	{
		return rowList.FindAll(x => x.cost_4 == find);
	}
	public Row Find_type_5(string find)
	{
		return rowList.Find(x => x.type_5 == find);
	}
	public List<Row> FindAll_type_5(string find)
	{
		return rowList.FindAll(x => x.type_5 == find);
	}
	public Row Find_cost_5(string find)
	{
		return rowList.Find(x => x.cost_5 == find);
	}
	public List<Row> FindAll_cost_5(string find)
	{
		return rowList.FindAll(x => x.cost_5 == find);
	}
	public Row Find_type_6(string find)
	{
		return rowList.Find(x => x.type_6 == find);
	}
	public List<Row> FindAll_type_6(string find)
	{
		return rowList.FindAll(x => x.type_6 == find);
	}
	public Row Find_cost_6(string find)
	{
		return rowList.Find(x => x.cost_6 == find);
	}
	public List<Row> FindAll_cost_6(string find)
	{
		return rowList.FindAll(x => x.cost_6 == find);
	}
	public Row Find_type_7(string find)
	{
		return rowList.Find(x => x.type_7 == find);
	}
	public List<Row> FindAll_type_7(string find)
	{
		return rowList.FindAll(x => x.type_7 == find);
	}
	public Row Find_cost_7(string find)
	{
		return rowList.Find(x => x.cost_7 == find);
	}
	public List<Row> FindAll_cost_7(string find)
	{
		return rowList.FindAll(x => x.cost_7 == find);
	}
	public Row Find_type_8(string find)
	{
		return rowList.Find(x => x.type_8 == find);
	}
	public List<Row> FindAll_type_8(string find)
	{
		return rowList.FindAll(x => x.type_8 == find);
	}
	public Row Find_cost_8(string find)
	{
		return rowList.Find(x => x.cost_8 == find);
	}
	/// <summary>
	/// Pair 8 cost, read from column 19; as with every FindAll, no match gives an empty list, not
	/// null.
	/// </summary>
	public List<Row> FindAll_cost_8(string find)
	{
		return rowList.FindAll(x => x.cost_8 == find);
	}
	public Row Find_type_9(string find)
	{
		return rowList.Find(x => x.type_9 == find);
	}
	public List<Row> FindAll_type_9(string find)
	{
		return rowList.FindAll(x => x.type_9 == find);
	}
	public Row Find_cost_9(string find)
	{
		return rowList.Find(x => x.cost_9 == find);
	}
	public List<Row> FindAll_cost_9(string find)
	{
		return rowList.FindAll(x => x.cost_9 == find);
	}
	public Row Find_type_10(string find)
	{
		return rowList.Find(x => x.type_10 == find);
	}
	public List<Row> FindAll_type_10(string find)
	{
		return rowList.FindAll(x => x.type_10 == find);
	}
	public Row Find_cost_10(string find)
	{
		return rowList.Find(x => x.cost_10 == find);
	}
	public List<Row> FindAll_cost_10(string find)
	{
		return rowList.FindAll(x => x.cost_10 == find);
	}
	public Row Find_type_11(string find)
	{
		return rowList.Find(x => x.type_11 == find);
	}
	public List<Row> FindAll_type_11(string find)
	{
		return rowList.FindAll(x => x.type_11 == find);
	}
	public Row Find_cost_11(string find)
	{
		return rowList.Find(x => x.cost_11 == find);
	}
	public List<Row> FindAll_cost_11(string find)
	{
		return rowList.FindAll(x => x.cost_11 == find);
	}
	public Row Find_type_12(string find)
	{
		return rowList.Find(x => x.type_12 == find);
	}
	public List<Row> FindAll_type_12(string find)
	{
		return rowList.FindAll(x => x.type_12 == find);
	}
	public Row Find_cost_12(string find)
	{
		return rowList.Find(x => x.cost_12 == find);
	}
	public List<Row> FindAll_cost_12(string find)
	{
		return rowList.FindAll(x => x.cost_12 == find);
	}
	public Row Find_type_13(string find)
	{
		return rowList.Find(x => x.type_13 == find);
	}
	public List<Row> FindAll_type_13(string find)
	{
		return rowList.FindAll(x => x.type_13 == find);
	}
	public Row Find_cost_13(string find)
	{
		return rowList.Find(x => x.cost_13 == find);
	}
	public List<Row> FindAll_cost_13(string find)
	{
		return rowList.FindAll(x => x.cost_13 == find);
	}
	public Row Find_type_14(string find)
	{
		return rowList.Find(x => x.type_14 == find);
	}
	public List<Row> FindAll_type_14(string find)
	{
		return rowList.FindAll(x => x.type_14 == find);
	}
	public Row Find_cost_14(string find)
	{
		return rowList.Find(x => x.cost_14 == find);
	}
	public List<Row> FindAll_cost_14(string find)
	{
		return rowList.FindAll(x => x.cost_14 == find);
	}
	public Row Find_type_15(string find)
	{
		return rowList.Find(x => x.type_15 == find);
	}
	public List<Row> FindAll_type_15(string find)
	{
		return rowList.FindAll(x => x.type_15 == find);
	}
	public Row Find_cost_15(string find)
	{
		return rowList.Find(x => x.cost_15 == find);
	}
	public List<Row> FindAll_cost_15(string find)
	{
		return rowList.FindAll(x => x.cost_15 == find);
	}
	/// <summary>
	/// Pair 16 type, read from column 34; returns null both when no row matches and when the list
	/// is empty.
	/// </summary>
	public Row Find_type_16(string find)
	{
		return rowList.Find(x => x.type_16 == find);
	}
	public List<Row> FindAll_type_16(string find)
	{
		return rowList.FindAll(x => x.type_16 == find);
	}
	public Row Find_cost_16(string find)
	{
		return rowList.Find(x => x.cost_16 == find);
	}
	public List<Row> FindAll_cost_16(string find)
	{
		return rowList.FindAll(x => x.cost_16 == find);
	}
	public Row Find_type_17(string find)
	{
		return rowList.Find(x => x.type_17 == find);
	}
	public List<Row> FindAll_type_17(string find)
	{
		return rowList.FindAll(x => x.type_17 == find);
	}
	public Row Find_cost_17(string find)
	{
		return rowList.Find(x => x.cost_17 == find);
	}
	public List<Row> FindAll_cost_17(string find)
	{
		return rowList.FindAll(x => x.cost_17 == find);
	}
	public Row Find_type_18(string find)
	{
		return rowList.Find(x => x.type_18 == find);
	}
	public List<Row> FindAll_type_18(string find)
	{
		return rowList.FindAll(x => x.type_18 == find);
	}
	public Row Find_cost_18(string find)
	{
		return rowList.Find(x => x.cost_18 == find);
	}
	public List<Row> FindAll_cost_18(string find)
	{
		return rowList.FindAll(x => x.cost_18 == find);
	}
	public Row Find_type_19(string find)
	{
		return rowList.Find(x => x.type_19 == find);
	}
	public List<Row> FindAll_type_19(string find)
	{
		return rowList.FindAll(x => x.type_19 == find);
	}
	public Row Find_cost_19(string find)
	{
		return rowList.Find(x => x.cost_19 == find);
	}
	public List<Row> FindAll_cost_19(string find)
	{
		return rowList.FindAll(x => x.cost_19 == find);
	}
	public Row Find_type_20(string find)
	{
		return rowList.Find(x => x.type_20 == find);
	}
	public List<Row> FindAll_type_20(string find)
	{
		return rowList.FindAll(x => x.type_20 == find);
	}
	public Row Find_cost_20(string find)
	{
		return rowList.Find(x => x.cost_20 == find);
	}
	public List<Row> FindAll_cost_20(string find)
	{
		return rowList.FindAll(x => x.cost_20 == find);
	}
	public Row Find_type_21(string find)
	{
		return rowList.Find(x => x.type_21 == find);
	}
	public List<Row> FindAll_type_21(string find)
	{
		return rowList.FindAll(x => x.type_21 == find);
	}
	public Row Find_cost_21(string find)
	{
		return rowList.Find(x => x.cost_21 == find);
	}
	public List<Row> FindAll_cost_21(string find)
	{
		return rowList.FindAll(x => x.cost_21 == find);
	}
	public Row Find_type_22(string find)
	{
		return rowList.Find(x => x.type_22 == find);
	}
	public List<Row> FindAll_type_22(string find)
	{
		return rowList.FindAll(x => x.type_22 == find);
	}
	public Row Find_cost_22(string find)
	{
		return rowList.Find(x => x.cost_22 == find);
	}
	public List<Row> FindAll_cost_22(string find)
	{
		return rowList.FindAll(x => x.cost_22 == find);
	}
	public Row Find_type_23(string find)
	{
		return rowList.Find(x => x.type_23 == find);
	}
	public List<Row> FindAll_type_23(string find)
	{
		return rowList.FindAll(x => x.type_23 == find);
	}
	public Row Find_cost_23(string find)
	{
		return rowList.Find(x => x.cost_23 == find);
	}
	public List<Row> FindAll_cost_23(string find)
	{
		return rowList.FindAll(x => x.cost_23 == find);
	}
	/// <summary>
	/// Last type column, read from column 50; a row reaches this list only if Load read all 52 of
	/// its cells.
	/// </summary>
	public Row Find_type_24(string find)
	{
		return rowList.Find(x => x.type_24 == find);
	}
	public List<Row> FindAll_type_24(string find)
	{
		return rowList.FindAll(x => x.type_24 == find);
	}
	public Row Find_cost_24(string find)
	{
		return rowList.Find(x => x.cost_24 == find);
	}
	/// <summary>
	/// Last cost column, read from column 51; the result is rebuilt from rowList on each call, so
	/// it reflects the most recent Load.
	/// </summary>
	public List<Row> FindAll_cost_24(string find)
	{
		return rowList.FindAll(x => x.cost_24 == find);
	}
}
