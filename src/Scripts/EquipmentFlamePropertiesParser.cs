/*
 * Builds a level-keyed table of EquipmentFlameProperties from a CSV TextAsset. The asset is loaded
 * through CsvEquipmentFlameProperties on every Parse call, and Parse returns null if that load
 * fails.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class EquipmentFlamePropertiesParser
{
    private TextAsset m_csvFile;

    public EquipmentFlamePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, EquipmentFlameProperties> Parse()
    {
        var csvParser = new CsvEquipmentFlameProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, EquipmentFlameProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                EquipmentFlameProperties equipmentFlameProperties = new EquipmentFlameProperties();

                // Each column goes through a Util parse helper straight into the matching field:
                // level and damage_count as int, the other three as float.
                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.level, out equipmentFlameProperties.m_level);
                errorCheck |= Util.TryParseToFloat(row.damage, out equipmentFlameProperties.m_damage);
                errorCheck |= Util.TryParseToInt(row.damage_count, out equipmentFlameProperties.m_damageCount);
                errorCheck |= Util.TryParseToFloat(row.tick_interval, out equipmentFlameProperties.m_tickInterval);
                errorCheck |= Util.TryParseToFloat(row.reload_time, out equipmentFlameProperties.m_reloadTime);

                // A repeated level makes Dictionary.Add throw ArgumentException, so levels must be
                // unique in the sheet.
                controlTable.Add(equipmentFlameProperties.m_level, equipmentFlameProperties);
            }

            return controlTable;
        }
        return null;
    }
}
