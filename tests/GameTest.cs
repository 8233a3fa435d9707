using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh with its own saved settings and plays commands.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.GetTempFileName();

    protected GameTest() => File.Delete(prefsFile);

    public void Dispose() => File.Delete(prefsFile);

    /// <summary>Starts the game with the given saved ints (key, value, key, value...).</summary>
    protected void Start(params object[] prefs)
    {
        File.WriteAllText(prefsFile, "");
        for (int i = 0; i < prefs.Length; i += 2) File.AppendAllText(prefsFile, prefs[i] + "=" + prefs[i + 1] + "\n");
        Play(() => Game.Start(prefsFile, 1));
    }

    /// <summary>Plays the commands and returns what the game printed.</summary>
    protected string Play(params string[] commands) => Play(() =>
    {
        foreach (string command in commands) Game.Execute(command);
    });

    protected string Play(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        Assert.Empty(Engine.errors);
        return output.ToString();
    }

    /// <summary>Starts at the menu with the given saved ints, then loads a level scene as a level stone would.</summary>
    protected void StartScene(int scene, params object[] prefs)
    {
        Start(prefs);
        Play(() => { Application.LoadLevel(scene); Engine.Frame(Game.FrameTime); });
    }

    /// <summary>The first live script of this type, shown or hidden.</summary>
    protected static T Script<T>() where T : class => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.SelectMany(Engine.AllObjects(), o => o.GetComponents<T>()));

    protected static GameObject Find(string name) => Game.Find(name);

    protected static T Get<T>(string name) where T : class => Game.Find(name)?.GetComponent<T>();

    protected static bool Visible(string name) => Game.Find(name) != null;
}
