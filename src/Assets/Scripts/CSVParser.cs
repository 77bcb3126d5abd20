/*
 * Turns CSV text assets into lookup tables of game data for shop items, stage backgrounds,
 * weapons, weapon sets, weapon upgrades and zombies. Each parser keeps the TextAsset passed to its
 * constructor. Its Parse method hands that asset to a matching Csv loader, walks the loaded rows
 * and copies each column into a properties object through the Util parsing helpers. Each result is
 * a dictionary keyed by one parsed column. Each Parse returns null when the loader reports that
 * nothing was loaded. Parse can be called more than once, because every call builds a fresh loader
 * and a fresh dictionary from the same asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

// 아이템
public class ShopItemPropertiesParser
{
    /// <summary>
    /// The asset is only stored here and is not read until Parse runs.
    /// </summary>
    private TextAsset m_csvFile;
    public ShopItemPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Builds one ShopItemProperties per row, keyed by the name text rather than the numeric index.
    /// Dictionary.Add is used, so two rows with the same name throw an ArgumentException and end
    /// the whole parse.
    /// </summary>
    public Dictionary<string, ShopItemProperties> Parse()
    {
        CsvShopItemProperties csv = new CsvShopItemProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<string, ShopItemProperties>();
            foreach (var data in csv.GetRowList())
            {
                ShopItemProperties shopItemProperties = new ShopItemProperties();
                // Each Util try-parse writes straight into the target field through out. Its flag
                // lands in b, which is overwritten by the next call, and the row is added whatever
                // these calls return.
                var b = Util.TryParseToInt(data.index, out shopItemProperties.m_index); 
                shopItemProperties.m_name = data.name;
                b = Util.TryParseToInt(data.buy_type, out shopItemProperties.m_buyType);
				// The two cost columns are parsed as floats. Amount below is parsed as a long, so
				// it can exceed the int range.
				b = Util.TryParseToFloat(data.buy_cost_kr, out shopItemProperties.m_buyCostKr);
                b = Util.TryParseToFloat(data.buy_cost_en, out shopItemProperties.m_buyCostEn);
                b = Util.TryParseToLong(data.amount, out shopItemProperties.m_amount);

                dic.Add(shopItemProperties.m_name, shopItemProperties);  
            }

            return dic;
        }
        return null;
    }
}

// 스테이지 배경
public class StageBackgroundThemePropertiesParser
{
    private TextAsset m_csvFile;
    public StageBackgroundThemePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by stage_index. The background and object lists each come from a single cell turned
    /// into an int array by TryParseStringToIntArray, and overlay_color is a hex string turned into
    /// a Unity Color. A repeated stage index makes Add throw.
    /// </summary>
    public Dictionary<int, StageBackgroundThemeProperties> Parse()
    {
        CsvStageBackgroundThemeProperties csv = new CsvStageBackgroundThemeProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, StageBackgroundThemeProperties>();
            foreach (var data in csv.GetRowList())
            {
                StageBackgroundThemeProperties stageBackgroundThemeProperties = new StageBackgroundThemeProperties();
                var b = Util.TryParseToInt(data.stage_index, out stageBackgroundThemeProperties.m_index);
                b = Util.TryParseStringToIntArray(data.background_index_array, out stageBackgroundThemeProperties.m_backgroundArray);
                b = Util.TryParseStringToIntArray(data.object_index_array, out stageBackgroundThemeProperties.m_objectsArray);
                b = Util.TryParseToInt(data.barricade_index, out stageBackgroundThemeProperties.m_barricadeIndex);
                b = Util.TryParseHexToColor(data.overlay_color, out stageBackgroundThemeProperties.m_overlayColor);
                
                dic.Add(stageBackgroundThemeProperties.m_index, stageBackgroundThemeProperties);
            }

            return dic;
        }

        return null;
    }
}

// 무기 총알
public class WeaponBulletPropertiesParser
{
    private TextAsset m_csvFile;
    public WeaponBulletPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by ammo_type, so each ammo type may appear on one row only; a repeat throws from Add.
    /// </summary>
    public Dictionary<int, WeaponBulletProperties> Parse()
    {
        CsvWeaponBulletProperties csv = new CsvWeaponBulletProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, WeaponBulletProperties>();
            foreach (var data in csv.GetRowList())
            {
                WeaponBulletProperties weaponBulletProperties = new WeaponBulletProperties();
                var b = Util.TryParseToInt(data.ammo_type, out weaponBulletProperties.m_ammoType);
                b = Util.TryParseToInt(data.image_index, out weaponBulletProperties.m_imageIndex);

                dic.Add(weaponBulletProperties.m_ammoType, weaponBulletProperties);
            }

            return dic;
        }

        return null;
    }
}

// 무기 기본
public class WeaponPropertiesParser
{
    private TextAsset m_csvFile;
    public WeaponPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by the index column, not by weapon_type, so several rows can share a weapon type as
    /// long as their indices differ. A repeated index makes Add throw.
    /// </summary>
    public Dictionary<int, WeaponProperties> Parse()
    {
        CsvWeaponProperties csv = new CsvWeaponProperties();
        csv.Load(m_csvFile);

        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, WeaponProperties>();
            foreach (var data in csv.GetRowList())
            {
                // 자동 생성 변수
                WeaponProperties weaponProperties = new WeaponProperties();

                var b = Util.TryParseToInt(data.weapon_type, out weaponProperties.m_weaponType);
                b = Util.TryParseToInt(data.index, out weaponProperties.m_index);
                b = Util.TryParseToInt(data.image_index, out weaponProperties.m_imageIndex);
                b = Util.TryParseToInt(data.sound_index, out weaponProperties.m_soundIndex);
                b = Util.TryParseToInt(data.shoot_type, out weaponProperties.m_shootType);
                b = Util.TryParseToInt(data.ammo_type, out weaponProperties.m_ammoType);
                b = Util.TryParseToInt(data.bounce_count, out weaponProperties.m_bounceCount);
                b = Util.TryParseToInt(data.ammo_split_count, out weaponProperties.m_ammoSplitCount);
                b = Util.TryParseToInt(data.set_index, out weaponProperties.m_setIndex);
                b = Util.TryParseToInt(data.buff_index, out weaponProperties.m_buffIndex);

                b = Util.TryParseToFloat(data.buff_percent, out weaponProperties.m_buffPercent);

                // 일반 변수
                weaponProperties.m_weaponName = data.weapon_name;
                b = Util.TryParseToInt(data.grade, out weaponProperties.m_grade);
                b = Util.TryParseToFloat(data.damage, out weaponProperties.m_damage);

                b = Util.TryParseToFloat(data.interval, out weaponProperties.m_interval);
                b = Util.TryParseToFloat(data.ammo_count, out weaponProperties.m_ammoCount);
                b = Util.TryParseToFloat(data.ammo_size, out weaponProperties.m_ammoSize);
                b = Util.TryParseToFloat(data.reload_time, out weaponProperties.m_reloadTime);

                b = Util.TryParseToInt(data.unlock_level, out weaponProperties.m_unlockLevel);
                b = Util.TryParseToFloat(data.increase_damage, out weaponProperties.m_increaseDamage);
                b = Util.TryParseToInt(data.max_upgrade, out weaponProperties.m_maxUpgrade);

				b = Util.TryParseToInt(data.speed, out weaponProperties.m_speed);

                // The row type spells this column gems_unlcok_level, and this line must match that
                // spelling; renaming it on only one side stops the code compiling.
                b = Util.TryParseToInt(data.gems_unlcok_level, out weaponProperties.m_gemsUnlockLevel);
                // The gem unlock cost is read as a long, while the unlock level above is an int.
                b = Util.TryParseToLong(data.gems_unlock_cost, out weaponProperties.m_gemsUnlockCost);

                dic.Add(weaponProperties.m_index, weaponProperties);
            }

            return dic;
        }

        return null;
    }
}

// 무기 세트
[System.Serializable]
public class WeaponSetSlotPropertiesParser
{
    TextAsset m_csvFile;
    public WeaponSetSlotPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by set_index. Each row supplies only that key and an image index, and a repeated set
    /// index makes Add throw.
    /// </summary>
    public Dictionary<int, WeaponSetSlotProperties> Parse()
    {
        CsvWeaponSetSlotProperties csv = new CsvWeaponSetSlotProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, WeaponSetSlotProperties>();

            foreach (var data in csv.GetRowList())
            {
                // 자동 생성 변수
                WeaponSetSlotProperties weaponSetSlotProperties = new WeaponSetSlotProperties();

                var b = Util.TryParseToInt(data.set_index, out weaponSetSlotProperties.m_setIndex);
                b = Util.TryParseToInt(data.image_index, out weaponSetSlotProperties.m_imageIndex);

                dic.Add(weaponSetSlotProperties.m_setIndex, weaponSetSlotProperties);
            }

            return dic;
        }

        return null;
    }
}

// 무기 업그레이드
public class WeaponUpgradePropertiesParser
{
    private TextAsset m_csvFile;
    public WeaponUpgradePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Returns a two-level table: the outer key is weapon_type and the inner key is index, so one
    /// weapon type can hold many upgrade rows. Apart from those two key columns, every public field
    /// of the row type is read through reflection and turned into (cost type, cost) pairs, as
    /// traced below.
    /// </summary>
    public Dictionary<int, Dictionary<int, WeaponUpgradeProperties>> Parse()
    {
        CsvWeaponUpgradeProperties csv = new CsvWeaponUpgradeProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            // 무기 타입, 무기의 레벨별 마다 
            var dic = new Dictionary<int, Dictionary<int,WeaponUpgradeProperties>>();

            foreach (var data in csv.GetRowList())
            {
                // A new inner dictionary is made for every row. It is kept only when this row is
                // the first of its weapon type; otherwise the row goes into the existing inner
                // dictionary and this one is dropped.
                var dicValue = new Dictionary<int, WeaponUpgradeProperties>();

                // 자동 생성 변수
                WeaponUpgradeProperties weaponUpgradeProperties = new WeaponUpgradeProperties();

                var b = Util.TryParseToInt(data.weapon_type, out weaponUpgradeProperties.m_weaponType);
                b = Util.TryParseToInt(data.index, out weaponUpgradeProperties.m_index);

                // The walk below picks columns by field name, so any public field added to the row
                // type is visited too, and its name decides whether it is read.
                Type t = data.GetType();
                var field = t.GetFields();

                // Holds 26 slots, each starting as (0, 0); a slot that no cost column fills stays
                // (0, 0). The slot number comes from the suffix of a cost column's name, so a
                // suffix outside 0 to 25 makes the write into tupleArray throw
                // IndexOutOfRangeException.
                Eppy.Tuple<int, long>[] tupleArray = new Eppy.Tuple<int, long>[26] 
                {   new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),
                    new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),
                    new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),
                    new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),
                    new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),new Eppy.Tuple<int, long>(0, 0),
                    new Eppy.Tuple<int, long>(0, 0),
                };

                // These two locals carry state from one field to the next: a type column sets
                // upgrade_cost_type, and a later cost column reads it when it builds its pair. The
                // pairing therefore relies on GetFields visiting each type column before the
                // matching cost column.
                int upgrade_cost_type = 0;
                long upgrade_cost = 0;

                foreach (var fi in field)
                {
                    // The two key columns were parsed above and are not upgrade data.
                    if (fi.Name.Equals("weapon_type") || fi.Name.Equals("index"))
                        continue;

                    // Only the text before the first underscore decides the role of a field: a
                    // name like type_3 sets the cost type and cost_3 supplies a cost. Fields whose
                    // names start with anything else are passed over.
                    var arrFi = fi.Name.Split('_');
                    int nameCode = 0;
                    if (arrFi.Length > 0)
                    {
                        if (arrFi[0].Equals("type"))
                        {
                            var value = fi.GetValue(data) as string;
                            // An empty type cell resets the cost type to 0 and skips parsing, so
                            // the next cost column is paired with type 0.
                            if (value.Equals(""))
                            {
                                upgrade_cost_type = 0;
                                continue;
                            }  // 비용 없는 버튼 예외처리

                            b = Util.TryParseToInt(value, out upgrade_cost_type);
                        }
                        else if (arrFi[0].Equals("cost"))
                        {
                            var value = fi.GetValue(data) as string;
                            // An empty cost cell becomes 0 but still produces a pair, so its slot
                            // is still written.
                            if (value.Equals(""))
                            {
                                upgrade_cost = 0;
                            }  // 비용 없는 버튼 예외처리
                            else
                            {
                                b = Util.TryParseToLong(value, out upgrade_cost);
                            }

                            // Example: with type_3 = "1" read earlier and cost_3 = "500", the
                            // split gives ["cost", "3"], nameCode becomes 3 and tupleArray[3]
                            // becomes (1, 500). A cost field name with no underscore writes no
                            // slot.
                            var arrFiValue = fi.Name.Split('_');
                            if (arrFiValue.Length > 1)
                            {
                                b = Util.TryParseToInt(arrFiValue[1], out nameCode);

                                Eppy.Tuple<int, long> t1 = new Eppy.Tuple<int, long>(upgrade_cost_type, upgrade_cost);
                                tupleArray[nameCode] = t1;
                            }
                        }
                    }
                }

                // A new array is built for every row, so rows never share level data.
                weaponUpgradeProperties.m_levelInfo = tupleArray;

                dicValue.Add(weaponUpgradeProperties.m_index, weaponUpgradeProperties);

                // A repeated index within the same weapon type makes the inner Add throw. The same
                // index under different weapon types is allowed.
                if (dic.ContainsKey(weaponUpgradeProperties.m_weaponType))
                {
                    dic[weaponUpgradeProperties.m_weaponType].Add(weaponUpgradeProperties.m_index, weaponUpgradeProperties);
                }
                else
                {
                    dic.Add(weaponUpgradeProperties.m_weaponType, dicValue);
                }
            }
            
            return dic;
        }

        return null;
    }
}

// 좀비 컴포넌트
public class ZombieComponentPropertiesParser
{
    private TextAsset m_csvFile;
    public ZombieComponentPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by the type column, stored as m_index. Every other public field of the row type is one
    /// component cell of comma-separated values, and each accepted cell becomes a
    /// ZombieComponentParameter, added in the order GetFields returns the fields.
    /// </summary>
    public Dictionary<int, ZombieEntityParameter> Parse()
    {
        CsvZombieComponentProperties csv = new CsvZombieComponentProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, ZombieEntityParameter>();
            foreach (var data in csv.GetRowList())
            {
                ZombieEntityParameter zombieEntityParameter = new ZombieEntityParameter();
                var b = Util.TryParseToInt(data.type, out zombieEntityParameter.m_index);

                System.Type t = data.GetType();
                var fi = t.GetFields();

                // The capacity is only an upper bound, because the type field and any short cells
                // add no entry.
                zombieEntityParameter.m_componentParameters = new List<ZombieComponentParameter>(fi.Length);

                foreach (var value in fi)
                {
                    if (value.Name.Equals("type"))
                        continue;

                    var curValue = value.GetValue(data) as string;
                    // String.Split keeps empty entries, so "3,,1" yields three parts, the middle
                    // one empty.
                    var split_value = curValue.Split(',');

                    var defaultLength = Constants.ZOMBIE_COMPONENT_PARAMETERS_MIN_COUNT;

                    // A cell with fewer parts than the minimum is skipped and adds no component.
                    // Parts 0 and 1 are read next, so the minimum has to be at least two for this
                    // check to guard those reads.
                    if (split_value.Length < defaultLength)
                        continue;

                    ZombieComponentParameter zombieComponentParameter = new ZombieComponentParameter();
                    
                    b = Util.TryParseToInt(split_value[0], out zombieComponentParameter.m_type);
                    b = Util.TryParseToInt(split_value[1], out zombieComponentParameter.m_typeVariation);

                    // With N parts and a minimum of M, the last N − M parts are copied in order
                    // into m_parameters as raw strings. When N equals M, m_parameters is left as
                    // it is. Parts between index 2 and M − 1, if there are any, are not stored.
                    if (split_value.Length > defaultLength)
                    {
                        zombieComponentParameter.m_parameters = new string[split_value.Length - defaultLength];
                        Array.Copy(split_value, defaultLength, zombieComponentParameter.m_parameters, 0, split_value.Length - defaultLength);
                    }
                    
                    zombieEntityParameter.m_componentParameters.Add(zombieComponentParameter);
                }

                // A repeated type value makes Add throw.
                dic.Add(zombieEntityParameter.m_index, zombieEntityParameter);
            }

            return dic;
        }

        return null;
    }
}

// 라인 프로퍼티
public class ZombieLinePropertiesParser
{
    private TextAsset m_csvFile;
    public ZombieLinePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by line_type. The random and zmb_type cells are read as int arrays, and line_num is
    /// read as an int.
    /// </summary>
    public Dictionary<int, ZombieLineProperties> Parse()
    {
        CsvZombieLineProperties csv = new CsvZombieLineProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, ZombieLineProperties>();
            foreach (var data in csv.GetRowList())
            {
                ZombieLineProperties zombieLineProperties = new ZombieLineProperties();
                var b = Util.TryParseToInt(data.line_type, out zombieLineProperties.m_index);
                b = Util.TryParseStringToIntArray(data.random, out zombieLineProperties.m_randomTable);
                b = Util.TryParseStringToIntArray(data.zmb_type, out zombieLineProperties.m_zombieType);
                // When the array parse returns false, zmb_type is parsed again as a single int and
                // stored in a new one-element array, which replaces the value the failed array
                // parse left. The flag from that retry is not acted on.
                if (!b)
                {
                    zombieLineProperties.m_zombieType = new int[1];
                    b = Util.TryParseToInt(data.zmb_type, out zombieLineProperties.m_zombieType[0]);
                }

                b = Util.TryParseToInt(data.line_num, out zombieLineProperties.m_lineNumber);

                dic.Add(zombieLineProperties.m_index, zombieLineProperties);
            }

            return dic;
        }

        return null;
    }
}

// 좀비 원본
public class ZombieLookPropertiesParser
{
    private TextAsset m_csvFile;
    public ZombieLookPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by index. image_index_array is read as an int array, and the behaviour, costume and
    /// state columns and their variations are read as ints. A repeated index makes Add throw.
    /// </summary>
    public Dictionary<int, ZombieLookProperties> Parse()
    {
        CsvZombieLookProperties csv = new CsvZombieLookProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, ZombieLookProperties>();
            foreach (var data in csv.GetRowList())
            {
                ZombieLookProperties zombieLookProperties = new ZombieLookProperties();
                var b = Util.TryParseToInt(data.index, out zombieLookProperties.m_index);
                b = Util.TryParseStringToIntArray(data.image_index_array, out zombieLookProperties.m_imageIndexArray);
                b = Util.TryParseToInt(data.behaviour, out zombieLookProperties.m_behaviourType);
                b = Util.TryParseToInt(data.costume, out zombieLookProperties.m_costumeType);
                b = Util.TryParseToInt(data.costume_variation, out zombieLookProperties.m_costumeVariationType);
                b = Util.TryParseToInt(data.state, out zombieLookProperties.m_stateType);
                b = Util.TryParseToInt(data.state_variation, out zombieLookProperties.m_stateVariationType);

                dic.Add(zombieLookProperties.m_index, zombieLookProperties);
            }
            return dic;
        }

        return null;
    }
}

// 웨이브
public class ZombieWavePropertiesParser
{
    private TextAsset m_csvFile;
    public ZombieWavePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }
    /// <summary>
    /// Keyed by index. Each row mixes int, long, float and int-array columns. A repeated index
    /// makes Add throw.
    /// </summary>
    public Dictionary<int, ZombieWaveProperties> Parse()
    {
        CsvZombieWaveProperties csv = new CsvZombieWaveProperties();
        csv.Load(m_csvFile);
        if (csv.IsLoaded())
        {
            var dic = new Dictionary<int, ZombieWaveProperties>();
            foreach (var data in csv.GetRowList())
            {
                ZombieWaveProperties zombieWaveProperties = new ZombieWaveProperties();
                var b = Util.TryParseToInt(data.index, out zombieWaveProperties.m_index);
                b = Util.TryParseToInt(data.total_line_num, out zombieWaveProperties.m_totalLineNum);

                b = Util.TryParseToInt(data.standard_hp, out zombieWaveProperties.m_standardHp);
                // The row type spells this column standard_curruncy, and the value is read as a
                // long into m_standardCurrency.
                b = Util.TryParseToLong(data.standard_curruncy, out zombieWaveProperties.m_standardCurrency);
                b = Util.TryParseToInt(data.appear_method, out zombieWaveProperties.m_appearMethod);

                // appear_type and boss_line_type below are each one cell holding a list, parsed
                // into int arrays.
                b = Util.TryParseStringToIntArray(data.appear_type, out zombieWaveProperties.m_appearType);

                b = Util.TryParseToInt(data.boss_type, out zombieWaveProperties.m_bossType);
                b = Util.TryParseStringToIntArray(data.boss_line_type, out zombieWaveProperties.m_bossLineType);
                b = Util.TryParseToInt(data.boss_standard_hp, out zombieWaveProperties.m_bossStandardZombieHp);                

                b = Util.TryParseToFloat(data.hp_percentage, out zombieWaveProperties.m_hpPercentage);
                b = Util.TryParseToFloat(data.currency_percentage, out zombieWaveProperties.m_currencyPercentage);
                b = Util.TryParseToInt(data.reward, out zombieWaveProperties.m_reward);

                b = Util.TryParseToInt(data.stage_index, out zombieWaveProperties.m_stageIndex);

                // stage_index is stored on the wave but is not the key, so several waves can point
                // to the same stage.
                dic.Add(zombieWaveProperties.m_index, zombieWaveProperties);
            }

            return dic;
        }

        return null;
    }
}
