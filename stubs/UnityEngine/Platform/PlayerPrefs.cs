// Stand-in for UnityEngine.PlayerPrefs: kept in the file StandInSettings.PrefsFile, loaded on first use, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [type ("int" or "string"), value]
        private static Dictionary<string, string[]> s_values;
        private static string s_loadedFrom;

        private static Dictionary<string, string[]> Values
        {
            get
            {
                if (s_values == null || s_loadedFrom != StandInSettings.PrefsFile)
                {
                    s_loadedFrom = StandInSettings.PrefsFile;
                    s_values = File.Exists(s_loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(s_loadedFrom))
                        : new Dictionary<string, string[]>();
                }
                return s_values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out string[] v) && v[0] == "int" ? int.Parse(v[1], CultureInfo.InvariantCulture) : defaultValue;

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out string[] v) && v[0] == "string" ? v[1] : defaultValue;

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // Every change is already on disk; this writes the file again.
        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values), temp = s_loadedFrom + ".tmp";
            File.WriteAllText(temp, json);
            File.Move(temp, s_loadedFrom, true);
        }

        /// <summary>
        /// Unity keeps changes in memory until Save or quit; this stub writes the whole file on
        /// every Set, and DeleteAll also saves at once.
        /// </summary>
        private static void Set(string key, string type, string value)
        {
            Values[key] = new[] { type, value };
            Save();
        }
    }
}
