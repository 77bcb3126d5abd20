/*
 * Reads a CSV of sound entries into ManagedSoundProperties records keyed by index, pairing each
 * index with its sound_name text. Parse returns null when CsvManagedSoundProperties cannot load
 * the asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagedSoundPropertiesParser
{
    private TextAsset m_csvFile;

    public ManagedSoundPropertiesParser(TextAsset textAsset)
    {
        m_csvFile = textAsset;
    }

    public Dictionary<int, ManagedSoundProperties> Parse()
    {
        var csvParser = new CsvManagedSoundProperties();
        csvParser.Load(m_csvFile);

        if (csvParser.IsLoaded())
        {
            var controlTable = new Dictionary<int, ManagedSoundProperties>();
            foreach (var row in csvParser.GetRowList())
            {
                ManagedSoundProperties managedSoundProperties = new ManagedSoundProperties();

                bool errorCheck = false;
                errorCheck |= Util.TryParseToInt(row.index, out managedSoundProperties.m_index);
                // The name is copied from the row as a string, with no parsing.
                managedSoundProperties.m_name = row.sound_name;

                // A repeated index makes Dictionary.Add throw ArgumentException, so indexes must
                // be unique.
                controlTable.Add(managedSoundProperties.m_index, managedSoundProperties);
            }

            return controlTable;
        }
        return null;
    }
}
