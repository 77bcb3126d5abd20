/*
 * Reads a CSV of image entries into ManagedImageProperties records keyed by index, pairing each
 * index with the raw image_name text. Parse yields null when CsvManagedImageProperties does not
 * load the asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagedImagePropertiesParser
{
    private TextAsset m_csvFile;

    public ManagedImagePropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, ManagedImageProperties> Parse()
    {
        var csvParser = new CsvManagedImageProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, ManagedImageProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                ManagedImageProperties managedImageProperties = new ManagedImageProperties();

                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.index, out managedImageProperties.m_index);
                // The name is copied from the row as a string, without conversion.
                managedImageProperties.m_name = row.image_name;

                // Two rows with the same index make Dictionary.Add throw ArgumentException.
                controlTable.Add(managedImageProperties.m_index, managedImageProperties);
            }

            return controlTable;
        }
        return null;
    }
}
