// Stand-in for the platform's cloud saved games: one saved game per user id, kept as JSON in a file next to the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SavedGames
{
    public static class SavedGameStore
    {
        public static string FilePath
        {
            get { return Path.GetFullPath(StandInSettings.PrefsFile) + ".savedgames.json"; }
        }

        // Stores the user's game (string, number and bool values), replacing the one before.
        public static void Write(string userId, IDictionary<string, object> data)
        {
            if (string.IsNullOrEmpty(userId))
                throw new ArgumentException("no user id");

            Dictionary<string, Dictionary<string, object>> all = ReadAll();
            all[userId] = new Dictionary<string, object>(data);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }

        // The user's saved game, or null if the user has none.
        public static Dictionary<string, object> Read(string userId)
        {
            Dictionary<string, object> data;
            return ReadAll().TryGetValue(userId ?? "", out data) ? data : null;
        }

        static Dictionary<string, Dictionary<string, object>> ReadAll()
        {
            var all = new Dictionary<string, Dictionary<string, object>>();
            if (!File.Exists(FilePath))
                return all;

            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (JsonProperty user in document.RootElement.EnumerateObject())
                {
                    var data = new Dictionary<string, object>();
                    foreach (JsonProperty field in user.Value.EnumerateObject())
                        data[field.Name] = ToValue(field.Value);
                    all[user.Name] = data;
                }
            }
            return all;
        }

        static object ToValue(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.String: return value.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    long number;
                    return value.TryGetInt64(out number) ? (object)number : value.GetDouble();
                case JsonValueKind.Null: return null;
                default: throw new InvalidDataException("saved game value is not a string, number or bool: " + value.ValueKind);
            }
        }
    }
}
