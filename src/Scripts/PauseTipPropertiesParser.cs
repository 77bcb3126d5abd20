/*
 * Builds a table of PauseTipProperties keyed by index from a CSV TextAsset, with each record
 * holding only two integers, index and language_index. Parse returns null when
 * CsvPauseTipProperties fails to load the asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class PauseTipPropertiesParser
{
    private TextAsset m_csvFile;

    public PauseTipPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, PauseTipProperties> Parse()
    {
        var csvParser = new CsvPauseTipProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, PauseTipProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                PauseTipProperties pauseTipProperties = new PauseTipProperties();

                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.index, out pauseTipProperties.m_index);
                errorCheck |= Util.TryParseToInt(row.language_index, out pauseTipProperties.m_languageIndex);

                // Duplicate indexes throw ArgumentException from Dictionary.Add, so each tip row
                // needs its own index.
                controlTable.Add(pauseTipProperties.m_index, pauseTipProperties);
            }

            return controlTable;
        }
        return null;
    }
}
