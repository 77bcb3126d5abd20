/*
 * Turns a weapon table from a Unity TextAsset into a list of Row objects, one per data line, and
 * answers lookups on it. Load must run first. It clears the list, takes the grid returned by
 * CsvParser2.Parse, skips the first line and copies 24 columns by position into Row fields as
 * plain strings. Every other method only reads the shared rowList: GetAt and NumRows index into
 * it, and each Find_/FindAll_ pair scans it for exact string equality on one field. Calling Load
 * again refills the same list object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvWeaponProperties
{
    /// <summary>
    /// Holds the rows in CSV order, which is also the order that Find and FindAll search in; the
    /// list object is never replaced, only cleared and refilled by Load.
    /// </summary>
    private List<Row> rowList = new List<Row>(); // 内部データリスト
    /// <summary>
    /// Starts false and is set only by Load; nothing here sets it back to false.
    /// </summary>
    private bool isLoaded = false;

    // 読み込みが完了しているか
    public bool IsLoaded()
    {
        // Shows only that a Load has completed; the row count can still be zero, for example for a
        // CSV that holds just a header line.
        return isLoaded;
    }

    // 内部データリスト取得
    public List<Row> GetRowList()
    {
        // Returns the internal list itself, so rows a caller adds or removes change what GetAt,
        // NumRows and every lookup see.
        return this.rowList;
    }

    // 読み込み
    public void Load(TextAsset csv)
    {
        // Clearing first means a second Load replaces the rows instead of appending to those from
        // the earlier table.
        this.rowList.Clear();
        string[][] arrays = CsvParser2.Parse(csv.text);
        // Starting at 1 skips the first parsed line, which is treated as the header. A CSV with a
        // header and three data lines gives arrays.Length 4, so the loop runs for i = 1, 2, 3 and
        // NumRows returns 3.
        for( int i = 1 ; i < arrays.Length ; i++ )
        {
            Row row = new Row();
            // Columns are taken by position, not by header name, so the CSV column order must
            // match these indexes. Each data line needs at least 24 fields or arrays[i][23]
            // throws, and any fields past index 23 are ignored.
            row.weapon_type = arrays[i][0];
            row.index = arrays[i][1];
            row.image_index = arrays[i][2];
            row.sound_index = arrays[i][3];
            row.shoot_type = arrays[i][4];
            row.ammo_type = arrays[i][5];
            row.bounce_count = arrays[i][6];
            row.ammo_split_count = arrays[i][7];
            row.set_index = arrays[i][8];
            row.buff_index = arrays[i][9];
            row.buff_percent = arrays[i][10];
            row.weapon_name = arrays[i][11];
            row.grade = arrays[i][12];
            row.damage = arrays[i][13];
            row.interval = arrays[i][14];
            row.ammo_count = arrays[i][15];
            row.ammo_size = arrays[i][16];
            row.reload_time = arrays[i][17];
            row.unlock_level = arrays[i][18];
            row.increase_damage = arrays[i][19];
            row.max_upgrade = arrays[i][20];
            row.speed = arrays[i][21];
            // Index 22 fills gems_unlcok_level, and the lookups for this column use the same
            // spelling.
            row.gems_unlcok_level = arrays[i][22];
            row.gems_unlock_cost = arrays[i][23];
            this.rowList.Add( row );
        }
        
        // Set only after every data line has been copied into rowList.
        isLoaded = true;
    }

    // 指定行のデータを返却
    public Row GetAt(int i)
    {
        // Only the upper bound is checked. With three rows, GetAt(3) returns null, while a
        // negative i reaches the List indexer, which throws.
        if( this.rowList.Count <= i )
            return null;
        return this.rowList[i];
    }

    // 行数取得
    public int NumRows()
    {
        // Counts data rows only, since Load skipped the header line.
        return this.rowList.Count;
    }

    // weapon_typeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_weapon_type(string find)
    {
        // List.Find returns the first match in CSV order, so when several rows share a
        // weapon_type, the later ones are reachable only through FindAll_weapon_type.
        return this.rowList.Find( x => x.weapon_type == find );
    }

    // weapon_typeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_weapon_type(string find)
    {
        // FindAll builds a new list, so changing that list leaves rowList alone, though the Row
        // objects in it are the same ones stored there.
        return this.rowList.FindAll( x => x.weapon_type == find );
    }
    // indexに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_index(string find)
    {
        // Matching is ordinal string equality on the text stored in the row, so a search for "5"
        // does not find a cell holding "05" or " 5"; the same holds for every Find and FindAll
        // below.
        return this.rowList.Find( x => x.index == find );
    }

    // indexに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_index(string find)
    {
        return this.rowList.FindAll( x => x.index == find );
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
    // sound_indexに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_sound_index(string find)
    {
        return this.rowList.Find( x => x.sound_index == find );
    }

    // sound_indexに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_sound_index(string find)
    {
        return this.rowList.FindAll( x => x.sound_index == find );
    }
    // shoot_typeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_shoot_type(string find)
    {
        return this.rowList.Find( x => x.shoot_type == find );
    }

    // shoot_typeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_shoot_type(string find)
    {
        return this.rowList.FindAll( x => x.shoot_type == find );
    }
    // ammo_typeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_ammo_type(string find)
    {
        return this.rowList.Find( x => x.ammo_type == find );
    }

    // ammo_typeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_ammo_type(string find)
    {
        return this.rowList.FindAll( x => x.ammo_type == find );
    }
    // bounce_countに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_bounce_count(string find)
    {
        return this.rowList.Find( x => x.bounce_count == find );
    }

    // bounce_countに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_bounce_count(string find)
    {
        return this.rowList.FindAll( x => x.bounce_count == find );
    }
    // ammo_split_countに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_ammo_split_count(string find)
    {
        return this.rowList.Find( x => x.ammo_split_count == find );
    }

    // ammo_split_countに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_ammo_split_count(string find)
    {
        return this.rowList.FindAll( x => x.ammo_split_count == find );
    }
    // set_indexに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_set_index(string find)
    {
        return this.rowList.Find( x => x.set_index == find );
    }

    // set_indexに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_set_index(string find)
    {
        return this.rowList.FindAll( x => x.set_index == find );
    }
    // buff_indexに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_buff_index(string find)
    {
        return this.rowList.Find( x => x.buff_index == find );
    }

    // buff_indexに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_buff_index(string find)
    {
        return this.rowList.FindAll( x => x.buff_index == find );
    }
    // buff_percentに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_buff_percent(string find)
    {
        return this.rowList.Find( x => x.buff_percent == find );
    }

    // buff_percentに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_buff_percent(string find)
    {
        return this.rowList.FindAll( x => x.buff_percent == find );
    }
    // weapon_nameに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_weapon_name(string find)
    {
        return this.rowList.Find( x => x.weapon_name == find );
    }

    // weapon_nameに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_weapon_name(string find)
    {
        return this.rowList.FindAll( x => x.weapon_name == find );
    }
    // gradeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_grade(string find)
    {
        return this.rowList.Find( x => x.grade == find );
    }

    // gradeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_grade(string find)
    {
        return this.rowList.FindAll( x => x.grade == find );
    }
    // damageに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_damage(string find)
    {
        // Numeric columns such as damage are compared as text too, so "1.0" and "1" are different
        // keys.
        return this.rowList.Find( x => x.damage == find );
    }

    // damageに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_damage(string find)
    {
        return this.rowList.FindAll( x => x.damage == find );
    }
    // intervalに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_interval(string find)
    {
        return this.rowList.Find( x => x.interval == find );
    }

    // intervalに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_interval(string find)
    {
        return this.rowList.FindAll( x => x.interval == find );
    }
    // ammo_countに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_ammo_count(string find)
    {
        return this.rowList.Find( x => x.ammo_count == find );
    }

    // ammo_countに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_ammo_count(string find)
    {
        return this.rowList.FindAll( x => x.ammo_count == find );
    }
    // ammo_sizeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_ammo_size(string find)
    {
        return this.rowList.Find( x => x.ammo_size == find );
    }

    // ammo_sizeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_ammo_size(string find)
    {
        return this.rowList.FindAll( x => x.ammo_size == find );
    }
    // reload_timeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_reload_time(string find)
    {
        return this.rowList.Find( x => x.reload_time == find );
    }

    // reload_timeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_reload_time(string find)
    {
        return this.rowList.FindAll( x => x.reload_time == find );
    }
    // unlock_levelに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_unlock_level(string find)
    {
        return this.rowList.Find( x => x.unlock_level == find );
    }

    // unlock_levelに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_unlock_level(string find)
    {
        return this.rowList.FindAll( x => x.unlock_level == find );
    }
    // increase_damageに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_increase_damage(string find)
    {
        return this.rowList.Find( x => x.increase_damage == find );
    }

    // increase_damageに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_increase_damage(string find)
    {
        return this.rowList.FindAll( x => x.increase_damage == find );
    }
    // max_upgradeに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_max_upgrade(string find)
    {
        return this.rowList.Find( x => x.max_upgrade == find );
    }

    // max_upgradeに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_max_upgrade(string find)
    {
        return this.rowList.FindAll( x => x.max_upgrade == find );
    }
    // speedに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_speed(string find)
    {
        return this.rowList.Find( x => x.speed == find );
    }

    // speedに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_speed(string find)
    {
        return this.rowList.FindAll( x => x.speed == find );
    }
    // gems_unlcok_levelに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_gems_unlcok_level(string find)
    {
        return this.rowList.Find( x => x.gems_unlcok_level == find );
    }

    // gems_unlcok_levelに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_gems_unlcok_level(string find)
    {
        return this.rowList.FindAll( x => x.gems_unlcok_level == find );
    }
    // gems_unlock_costに対応するRowを返却（対応するものがなかった場合はnull）
    public Row Find_gems_unlock_cost(string find)
    {
        return this.rowList.Find( x => x.gems_unlock_cost == find );
    }

    // gems_unlock_costに対応するRowを全て返却（対応するものがなかった場合は要素0のリスト）
    public List<Row> FindAll_gems_unlock_cost(string find)
    {
        return this.rowList.FindAll( x => x.gems_unlock_cost == find );
    }

    // CSVの行
    public class Row
    {
        /// <summary>
        /// Every field keeps the cell text exactly as CsvParser2.Parse returned it, with no
        /// conversion, so callers must parse numbers themselves.
        /// </summary>
        public string weapon_type;
        public string index;
        public string image_index;
        public string sound_index;
        public string shoot_type;
        public string ammo_type;
        public string bounce_count;
        public string ammo_split_count;
        public string set_index;
        public string buff_index;
        public string buff_percent;
        public string weapon_name;
        public string grade;
        public string damage;
        public string interval;
        public string ammo_count;
        public string ammo_size;
        public string reload_time;
        public string unlock_level;
        public string increase_damage;
        public string max_upgrade;
        public string speed;
        public string gems_unlcok_level;
        public string gems_unlock_cost;
    }
}
