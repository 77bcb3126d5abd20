// Settings of the engine stand-in (not Unity API): read once from environment variables, settable by the host and tests.
using System;

namespace UnityEngine
{
    public static class StandInSettings
    {
        private static int? s_randomSeed = int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out int seed) ? seed : null;

        // File that PlayerPrefs are kept in (UNITY_PREFS_FILE).
        public static string PrefsFile { get; set; } = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE") ?? "player.prefs";

        // What Application.systemLanguage answers (UNITY_SYSTEM_LANGUAGE, a SystemLanguage name).
        public static SystemLanguage SystemLanguage { get; set; } =
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage language) ? language : SystemLanguage.English;

        // Seed of UnityEngine.Random (UNITY_RANDOM_SEED); null draws a fresh seed. Setting it restarts the sequence.
        public static int? RandomSeed
        {
            get { return s_randomSeed; }
            set { s_randomSeed = value; Random.Reseed(); }
        }

        // Where the game's server host names are sent (GAME_SERVER_URL).
        public static string ServerUrl { get; set; } = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080";
    }
}
