using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as host/Program does, on a PlayerPrefs file of the test's own, and runs host commands.
public static class Play
{
    static bool s_registered;

    public static string Boot(string prefsFile = null, SystemLanguage language = SystemLanguage.English)
    {
        if (!s_registered)
        {
            GameHost.RegisterAll();
            s_registered = true;
        }
        Engine.Reset();
        if (prefsFile == null)
        {
            prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        }
        StandInSettings.PrefsFile = prefsFile;
        StandInSettings.SystemLanguage = language;
        StandInSettings.RandomSeed = 1;
        Engine.LoadFirstScene("Loading");
        return prefsFile;
    }

    public static string Do(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string command in commands)
            GameHost.Execute(command, output);
        return output.ToString();
    }
}
