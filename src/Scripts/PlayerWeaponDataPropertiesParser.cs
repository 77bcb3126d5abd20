/*
 * Groups rows of a weapon CSV into a two-level table: the outer key is weapon_type, the inner key
 * is index, and each value is a PlayerWeaponDataProperties record. Parse returns null if
 * CsvPlayerWeaponDataProperties fails to load the asset.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class PlayerWeaponDataPropertiesParser
{
    private TextAsset m_csvFile;

    public PlayerWeaponDataPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, Dictionary<int, PlayerWeaponDataProperties>> Parse()
    {
        var csvParser = new CsvPlayerWeaponDataProperties();
        csvParser.Load(m_csvFile);
        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, Dictionary<int, PlayerWeaponDataProperties>>();

            foreach(var row in csvParser.GetRowList())
            {
                // A fresh inner dictionary is built for every row, but it is kept only when this
                // row's weapon type has not been seen yet; otherwise the row goes into the
                // existing inner table.
                Dictionary<int, PlayerWeaponDataProperties> properties = new Dictionary<int, PlayerWeaponDataProperties>();

                PlayerWeaponDataProperties playerWeaponData;
                playerWeaponData = new PlayerWeaponDataProperties();

                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.weapon_type, out playerWeaponData.m_weaponType);
                errorCheck |= Util.TryParseToInt(row.index, out playerWeaponData.m_index);
                errorCheck |= Util.TryParseToInt(row.image_index, out playerWeaponData.m_imageIndex);
                // Weapon_above is the only column parsed as bool; the other three are int.
                errorCheck |= Util.TryParseToBool(row.weapon_above, out playerWeaponData.m_weaponAbove);

                properties.Add(playerWeaponData.m_index, playerWeaponData);

                // For example, rows (type 0, index 1), (type 0, index 2) and (type 1, index 1)
                // give {0: {1, 2}, 1: {1}}; a repeated index within one type throws
                // ArgumentException.
                if (controlTable.ContainsKey(playerWeaponData.m_weaponType))
                {
                    controlTable[playerWeaponData.m_weaponType].Add(playerWeaponData.m_index, playerWeaponData);
                }
                else
                {
                    controlTable.Add(playerWeaponData.m_weaponType, properties);
                }
            }

            return controlTable;
        }

        return null;
    }
 
}
