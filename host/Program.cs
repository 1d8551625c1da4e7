// The start: plays the Unity player's part. Boots scene Level0, then runs the typed commands read from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The save folder: the first argument, else GAME_DATA, else a folder in the user's home.
        string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".drillgame");
        Commands.Boot(data);
        EngineHost.Run(0.2f);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Commands.Execute(line);
        }
    }
}
