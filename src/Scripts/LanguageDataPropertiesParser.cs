/*
 * Reads a language CSV TextAsset into LanguageDataProperties records keyed by the index column.
 * Parse returns null when CsvLanguageDataProperties fails to load the asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageDataPropertiesParser
{
    private TextAsset m_csvFile;

    public LanguageDataPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, LanguageDataProperties> Parse()
    {
        var csvParser = new CsvLanguageDataProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, LanguageDataProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                LanguageDataProperties languageDataProperties = new LanguageDataProperties();

                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.index, out languageDataProperties.m_index);
                // The kr, en and jp text columns are copied as strings with no parsing, while each
                // matching size column is parsed to int.
                languageDataProperties.m_kr = row.kr;
                errorCheck |= Util.TryParseToInt(row.kr_size, out languageDataProperties.m_krSize);
                languageDataProperties.m_en = row.en;
                errorCheck |= Util.TryParseToInt(row.en_size, out languageDataProperties.m_enSize);
                languageDataProperties.m_jp = row.jp;
                errorCheck |= Util.TryParseToInt(row.jp_size, out languageDataProperties.m_jpSize);

                // Index values must be unique, because Dictionary.Add throws ArgumentException on
                // a duplicate key.
                controlTable.Add(languageDataProperties.m_index, languageDataProperties);
            }

            return controlTable;
        }
        return null;
    }
}
