using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as host/Program does, on a PlayerPrefs file of the test's own, and runs host commands.
public static class Play
{
    static bool s_registered;
    static string s_serverUrl;
    static bool s_serving;

    public static string Boot(string prefsFile = null, SystemLanguage language = SystemLanguage.English)
    {
        // Registration happens once per process; Boot runs many times in one test run.
        if (!s_registered)
        {
            GameHost.RegisterAll();
            s_registered = true;
        }
        // The settings below are set after the reset and before the first scene loads, so that
        // scene starts with them.
        Engine.Reset();
        if (prefsFile == null)
        {
            // Each default boot gets a file of its own, so tests never see each other's saves. The
            // path is returned so a later Boot can reopen the same saves.
            prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        }
        StandInSettings.PrefsFile = prefsFile;
        StandInSettings.SystemLanguage = language;
        // A fixed seed makes every run spawn and roll the same.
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

    // Boots on a PlayerPrefs file already played on, with the given values: ints, or strings for the ones
    // DataManager keeps as strings (PlayerCurrency, PlayerGems).
    public static void BootWith(params (string key, object value)[] values)
    {
        string prefs = Boot();
        // The first boot plays two seconds before the values are written. The second Boot on the
        // same file then reads them as already saved.
        Do("wait 2");
        foreach (var (key, value) in values)
        {
            if (value is string text)
                PlayerPrefs.SetString(key, text);
            else
                PlayerPrefs.SetInt(key, (int)value);
        }
        Boot(prefs);
    }

    // Boots past the tutorials, without the start guide, with the given PlayerPrefs, and starts the stage from the title.
    public static void StartStage(params (string key, object value)[] values)
    {
        // The test's values come after these defaults, and BootWith writes in order, so a test can
        // override any of them.
        BootWith(new (string key, object value)[] { ("PlayerTutorialOver", 1), ("PlayerCurrentClearTutorial", 5), ("PlayerGuidable", 0) }
            .Concat(values).ToArray());
        Do("wait 2", "tap TitleGUIManager.GameStart");
    }

    // Host commands, with what the game and the stand-ins print on the console while they run.
    public static string Run(params string[] commands)
    {
        var console = new StringWriter();
        TextWriter old = Console.Out;
        // Console.Out is restored in finally even when a command throws. The console text comes
        // first in the result, then the host's, not interleaved.
        Console.SetOut(console);
        string host;
        try
        {
            host = Do(commands);
        }
        finally
        {
            Console.SetOut(old);
        }
        return console.ToString() + host;
    }

    // Points StandInSettings.ServerUrl at a free port and, if asked, starts the in-process server stand-in on it.
    public static void PointAtFreePort(bool serve)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // ??= keeps the URL from before the first call, so two calls without PointBack still point
        // back to the original.
        s_serverUrl ??= StandInSettings.ServerUrl;
        StandInSettings.ServerUrl = "http://127.0.0.1:" + port;
        if (serve)
            GameServer.Server.Start(port);
        s_serving = serve;
    }

    // Undoes PointAtFreePort: stops the server stand-in if it was started and points StandInSettings.ServerUrl back.
    public static void PointBack()
    {
        if (s_serving)
            GameServer.Server.Stop();
        if (s_serverUrl != null)
            StandInSettings.ServerUrl = s_serverUrl;
        s_serving = false;
        s_serverUrl = null;
    }

    public static TitleGUIManager Title => UnityEngine.Object.FindObjectOfType<TitleGUIManager>();

    public static ZombieController[] Zombies => UnityEngine.Object.FindObjectsOfType<ZombieController>();

    // Kills each zombie there is, as a bullet would (through its TakableDamage).
    public static void KillEveryZombie()
    {
        foreach (ZombieController zombie in Zombies)
            zombie.GetComponent<TakableDamage>().TakeDamage(100000f);
    }
}
