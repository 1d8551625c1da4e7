// Each test boots the host in its own temporary data folder and runs typed commands as a user gives them;
// it fails when an exception, a Debug error or a "temporary one is created" warning was printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "hosttest-" + Guid.NewGuid().ToString("N"));

    /// <summary>Writes a save as a previous run leaves it: a player past the tutorial, with the given changes.</summary>
    protected void Save(object changes = null)
    {
        var prefs = new Dictionary<string, object> { ["PlayerId"] = "tester", ["Alias"] = "", ["BestScore"] = 0, ["Gold"] = 1000,
            ["Diamond"] = 10, ["FinishTutorial"] = 1, ["BoughtIap"] = 0, ["GameTime"] = 0, ["LastShareDate"] = "", ["ShareTime"] = 0 };
        foreach (string k in new[] { "DrillLevel", "EngineLevel", "FridgeLevel", "LaserLevel", "OwnDrillerLevel", "OwnEngineLevel", "OwnLaserLevel", "OwnFridgeLevel" })
            prefs[k] = 1;
        foreach (var p in changes == null ? new System.Reflection.PropertyInfo[0] : changes.GetType().GetProperties()) prefs[p.Name] = p.GetValue(changes);
        Directory.CreateDirectory(Dir);
        File.WriteAllText(Path.Combine(Dir, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
    }

    /// <summary>Starts the program on this test's data folder and waits until the main menu is up.</summary>
    protected void Boot()
    {
        Commands.Boot(Dir);
        Run("wait 3");
    }

    /// <summary>Checks the run so far, then starts again on the same data folder (booting destroys every object, as a quit does).</summary>
    protected void Restart()
    {
        Quit();
        Boot();
    }

    static void Quit()
    {
        string[] bad = EngineHost.Lines.Where(l => l.Contains("Exception") || l.Contains("[Error]") || l.Contains("a temporary one is created")).ToArray();
        int errors = EngineHost.Errors;
        Assert.True(errors == 0 && bad.Length == 0, errors + " error(s) while the test ran:\n" + string.Join("\n", bad));
    }

    /// <summary>Boots, presses Play and waits until the run has loaded.</summary>
    protected void Play()
    {
        Boot();
        Run("click MainPanel OnClick_Play");
        WaitFor(() => Application.loadedLevelName == "Level4" && Commands.Named("Loading") == null, 3);
    }

    /// <summary>Runs command lines; returns everything printed meanwhile.</summary>
    protected static string Run(params string[] lines)
    {
        int from = EngineHost.Lines.Count;
        foreach (string line in lines) Commands.Execute(line);
        return string.Join("\n", EngineHost.Lines.Skip(from));
    }

    /// <summary>Lets time pass in tenths of a second until the condition holds (at most the given seconds).</summary>
    protected static void WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) Run("wait 0.1");
        Assert.True(done(), "still waiting after " + seconds + " s:\n" + Commands.Execute("show"));
    }

    /// <summary>The first line of `show` starting with the prefix (a view's bound values, the rig...), after the line starting with section if given.</summary>
    protected static string Line(string prefix, string section = "")
    {
        string show = Commands.Execute("show");
        string line = show.Split('\n').Select(l => l.Trim()).SkipWhile(l => !l.StartsWith(section)).FirstOrDefault(l => l.StartsWith(prefix));
        Assert.True(line != null, "no line " + prefix + " in:\n" + show);
        return line;
    }

    /// <summary>That line's words, e.g. "Gold=500" or a flag shown by its name.</summary>
    protected static string[] Words(string prefix, string section = "")
    {
        return Line(prefix, section).Split(' ');
    }

    protected static bool IsOpen(string panel)
    {
        return Words("[").Contains(panel);
    }

    protected static T Get<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>The saved player as written in the data folder.</summary>
    protected JsonElement Saved(string key)
    {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(Dir, "PlayerPrefs.json"))).RootElement.GetProperty(key);
    }

    public void Dispose()
    {
        try { Directory.Delete(Dir, true); } catch (IOException) { }
        Quit();
    }
}
