/*
 * Reads a two-column table from a Unity TextAsset into Row objects holding set_index and
 * image_index. As with the weapon table, Load skips the first parsed line, and the class offers
 * the same index, count and exact-match lookups over one shared list. Load must run before the
 * lookups return anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvWeaponSetSlotProperties
{
    private List<Row> rowList = new List<Row>(); // 内部データリスト
    private bool isLoaded = false;

    // 読み込みが完了しているか
    public bool IsLoaded()
    {
        return isLoaded;
    }

    // 内部データリスト取得
    public List<Row> GetRowList()
    {
        return this.rowList;
    }

    // 読み込み
    public void Load(TextAsset csv)
    {
        this.rowList.Clear();
        string[][] arrays = CsvParser2.Parse(csv.text);
        for( int i = 1 ; i < arrays.Length ; i++ )
        {
            Row row = new Row();
            // Each data line needs at least two fields or arrays[i][1] throws, and any later
            // fields are ignored.
            row.set_index = arrays[i][0];
            row.image_index = arrays[i][1];
            this.rowList.Add( row );
        }
        
        isLoaded = true;
    }

    // 指定行のデータを返却
    public Row GetAt(int i)
    {
        if( this.rowList.Count <= i )
            return null;
        return this.rowList[i];
    }

    // 行数取得
    public int NumRows()
    {
        return this.rowList.Count;
    }

    // set_indexに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_set_index(string find)
    {
        // Returns the first row in CSV order whose set_index equals find exactly, or null if no
        // row matches.
        return this.rowList.Find( x => x.set_index == find );
    }

    // set_indexに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_set_index(string find)
    {
        return this.rowList.FindAll( x => x.set_index == find );
    }
    // image_indexに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_image_index(string find)
    {
        return this.rowList.Find( x => x.image_index == find );
    }

    // image_indexに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_image_index(string find)
    {
        return this.rowList.FindAll( x => x.image_index == find );
    }

    // CSVの行
    public class Row
    {
        public string set_index;
        public string image_index;
    }
}
