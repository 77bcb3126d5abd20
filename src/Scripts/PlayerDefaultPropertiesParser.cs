/*
 * Parses a CSV TextAsset into PlayerDefaultProperties records keyed by the index column. Each
 * Parse call loads the asset through CsvPlayerDefaultProperties and fills one record per row with
 * the Util parse helpers. It returns a fresh dictionary, or null if loading fails. Unlike the
 * level tables, the key here is index, so level is just one more field.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class PlayerDefaultPropertiesParser
{
    private TextAsset m_csvFile;

    public PlayerDefaultPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, PlayerDefaultProperties> Parse()
    {
        var csvParser = new CsvPlayerDefaultProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, PlayerDefaultProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                PlayerDefaultProperties playerDefaultProperties = new PlayerDefaultProperties();

                bool errorCheck = false;

                errorCheck |= Util.TryParseToInt(row.index, out playerDefaultProperties.m_index);
                errorCheck |= Util.TryParseToInt(row.level, out playerDefaultProperties.m_level);
                // Currency, gems, the two cost columns, the two increase-cost columns and
                // perfect_clear_gems use the long parser. The three weapon indexes, level,
                // language, background_music, sound_effect and version_info use int.
                errorCheck |= Util.TryParseToLong(row.currency, out playerDefaultProperties.m_currency);
                errorCheck |= Util.TryParseToLong(row.gems, out playerDefaultProperties.m_gems);
                errorCheck |= Util.TryParseToInt(row.rifle_index, out playerDefaultProperties.m_rifleIndex);
                errorCheck |= Util.TryParseToInt(row.heavy_index, out playerDefaultProperties.m_heavyIndex);
                errorCheck |= Util.TryParseToInt(row.machine_index, out playerDefaultProperties.m_machineIndex);
                errorCheck |= Util.TryParseToInt(row.language, out playerDefaultProperties.m_language);
                errorCheck |= Util.TryParseToInt(row.background_music, out playerDefaultProperties.m_backgroundMusic);
                errorCheck |= Util.TryParseToInt(row.sound_effect, out playerDefaultProperties.m_soundEffect);
                errorCheck |= Util.TryParseToLong(row.claymore_cost, out playerDefaultProperties.m_claymoreCost);
                errorCheck |= Util.TryParseToLong(row.flame_cost, out playerDefaultProperties.m_flameCost);
                errorCheck |= Util.TryParseToLong(row.increase_claymore_cost, out playerDefaultProperties.m_increaseClaymoreCost);
                errorCheck |= Util.TryParseToLong(row.increase_flame_cost, out playerDefaultProperties.m_increaseFlameCost);
                errorCheck |= Util.TryParseToLong(row.perfect_clear_gems, out playerDefaultProperties.m_perfectClearGems);
                errorCheck |= Util.TryParseToInt(row.version_info, out playerDefaultProperties.m_versionInfo);
 
                // The record is keyed by m_index, not m_level; a repeated index throws
                // ArgumentException from Dictionary.Add.
                controlTable.Add(playerDefaultProperties.m_index, playerDefaultProperties);
            }

            return controlTable;
        }
        return null;
    }
}
