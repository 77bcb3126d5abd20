// The start: plays Unity's part headless. Registers the scenes and prefabs, loads "Loading", then runs the commands
// (see GameHost.Execute) one a line from the file named as the argument, or from stdin.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.RegisterAll();
        Engine.LoadFirstScene("Loading");
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            GameHost.Execute(line, Console.Out);
            if (line.Trim() == "quit" || Application.quitRequested)
                break;
        }
        return 0;
    }
}
