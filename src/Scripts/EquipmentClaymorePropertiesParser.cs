/*
 * Turns the rows of a claymore CSV asset into a table of EquipmentClaymoreProperties keyed by
 * level. The constructor only stores the TextAsset. Each Parse call loads the asset afresh through
 * CsvEquipmentClaymoreProperties and builds a new dictionary that the caller owns.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class EquipmentClaymorePropertiesParser
{
    private TextAsset m_csvFile;

    public EquipmentClaymorePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, EquipmentClaymoreProperties> Parse()
    {
        var csvParser = new CsvEquipmentClaymoreProperties();
        csvParser.Load(m_csvFile);

        // When the CSV did not load, the method skips the table and returns null rather than an
        // empty dictionary.
        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, EquipmentClaymoreProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                EquipmentClaymoreProperties equipmentClaymoreProperties = new EquipmentClaymoreProperties();

                bool errorCheck = false;
                // Level and ammo_count are parsed as int, and the other five columns as float,
                // each straight into the matching field.
                errorCheck |= Util.TryParseToInt(row.level, out equipmentClaymoreProperties.m_level);
                errorCheck |= Util.TryParseToFloat(row.damage, out equipmentClaymoreProperties.m_damage);
                errorCheck |= Util.TryParseToInt(row.ammo_count, out equipmentClaymoreProperties.m_ammoCount);
                errorCheck |= Util.TryParseToFloat(row.ammo_size, out equipmentClaymoreProperties.m_ammoSize);
                errorCheck |= Util.TryParseToFloat(row.speed, out equipmentClaymoreProperties.m_speed);
                errorCheck |= Util.TryParseToFloat(row.angle, out equipmentClaymoreProperties.m_angle);
                errorCheck |= Util.TryParseToFloat(row.reload_time, out equipmentClaymoreProperties.m_reloadTime);

                // Dictionary.Add throws ArgumentException if two rows share a level, so each level
                // must appear once in the sheet.
                controlTable.Add(equipmentClaymoreProperties.m_level, equipmentClaymoreProperties);
            }

            return controlTable;
        }
        return null;
    }
}
