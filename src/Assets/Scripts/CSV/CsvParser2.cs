/*
 * Splits CSV text into rows of cell strings in one pass, tracking whether it is inside quotes and
 * whether the current row holds anything yet.
 */
using System.Collections.Generic;
using System.Text;

public static class CsvParser2 {
	// RFC 4180: cells split by commas, rows by \r\n or \n; a quoted cell may hold commas, line ends and doubled quotes
	public static string[][] Parse(string text) {
		List<string[]> rows = new List<string[]>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		// Stays false at a line end with nothing before it, so blank lines and a final newline add
		// no row, while a line holding only "," gives two empty cells.
		bool started = false;

		for (int i = 0; i < text.Length; ++i) {
			char c = text[i];
			if (quoted) {
				if (c != '"')
					cell.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"')
					cell.Append(text[++i]);
				else
					quoted = false;
				continue;
			}

			if (c == '"') {
				quoted = true;
				started = true;
			} else if (c == ',') {
				row.Add(cell.ToString());
				cell.Length = 0;
				started = true;
			} else if (c == '\r' || c == '\n') {
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					++i;
				if (started) {
					row.Add(cell.ToString());
					rows.Add(row.ToArray());
				}
				row.Clear();
				cell.Length = 0;
				started = false;
			} else {
				cell.Append(c);
				started = true;
			}
		}

		// Text without a final line end still keeps its last row: "a,b" gives one row {"a","b"}.
		if (started) {
			row.Add(cell.ToString());
			rows.Add(row.ToArray());
		}
		return rows.ToArray();
	}
}
