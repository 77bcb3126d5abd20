/*
 * Maps each level in a level-up CSV to a LevelUpProperties record. It uses CsvLevelUpProperties to
 * load the asset and returns null if loading fails.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class LevelUpPropertiesParser
{
    private TextAsset m_csvFile;

    public LevelUpPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, LevelUpProperties> Parse()
    {
        var csvParser = new CsvLevelUpProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, LevelUpProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                LevelUpProperties levelUpProperties = new LevelUpProperties();

                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.level, out levelUpProperties.m_level);
                errorCheck |= Util.TryParseToFloat(row.max_hp, out levelUpProperties.m_maxHp);
                errorCheck |= Util.TryParseToInt(row.req_exp, out levelUpProperties.m_reqExp);
                // Gems is the only column read as long; max_hp is read as float and req_exp as
                // int.
                errorCheck |= Util.TryParseToLong(row.gems, out levelUpProperties.m_gems);

                // A duplicate level throws ArgumentException from Dictionary.Add, so each level
                // must appear once.
                controlTable.Add(levelUpProperties.m_level, levelUpProperties);
            }

            return controlTable;
        }
        return null;
    }
}
