/*
 * Checks CsvParser2 on its own and through two table parsers that read TextAsset rows after a
 * header line.
 */
using UnityEngine;
using Xunit;

public class CsvParser2Tests
{
    [Fact]
    public void QuotedArrayCellReachesTheTableParser()
    {
        // The random and zmb_type cells are quoted because each holds a comma list; unquoted,
        // those commas would split them into separate cells.
        var csv = new TextAsset("line_type,random,zmb_type,line_num\r\n2,\"5,3,2\",\"1,2,3\",1\r\n");

        var lines = new ZombieLinePropertiesParser(csv).Parse();

        Assert.Equal(new[] { 5, 3, 2 }, lines[2].m_randomTable);
        Assert.Equal(new[] { 1, 2, 3 }, lines[2].m_zombieType);
        Assert.Equal(1, lines[2].m_lineNumber);
    }

    // A short overlay colour fails its own parse, not the background table's.
    [Fact]
    public void ShortOverlayColourLeavesTheTableLoaded()
    {
        var csv = new TextAsset("stage_index,background_index_array,object_index_array,barricade_index,overlay_color\r\n1,61,62,68,FFF\r\n");

        Assert.Equal(68, new StageBackgroundThemePropertiesParser(csv).Parse()[1].m_barricadeIndex);
    }

    [Fact]
    public void QuotedCellsKeepCommasDoubledQuotesAndEmptyCells()
    {
        // Gives a, then x, "y" with the outer quotes removed and each doubled quote turned into
        // one, then two empty cells from the trailing two commas.
        string[][] grid = CsvParser2.Parse("a,\"x, \"\"y\"\"\",,\n");

        Assert.Equal(new[] { new[] { "a", "x, \"y\"", "", "" } }, grid);
    }

    [Fact]
    public void CrLfAndLfLineEndsGiveTheSameRowsAndBlankLinesNone()
    {
        var expected = new[] { new[] { "h", "i" }, new[] { "1", "2" } };

        Assert.Equal(expected, CsvParser2.Parse("h,i\r\n1,2\r\n"));
        Assert.Equal(expected, CsvParser2.Parse("h,i\n1,2\n"));
        // The empty line after the header and the one at the end add no empty rows.
        Assert.Equal(expected, CsvParser2.Parse("h,i\r\n\r\n1,2\n\n"));
    }
}
