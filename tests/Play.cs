// Test helper: each test launches the game afresh through the host's scenes and commands, as a
// player would, and fails if any script threw.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly string prefsFile = Path.GetTempFileName();
    protected Game Game;

    /// <summary>A new process: fresh prefs (given as "KEY=value" lines), a fixed seed, the static flags cleared.</summary>
    protected void Launch(params string[] prefs) => LaunchWithSeed(7, prefs);

    protected void LaunchWithSeed(int seed, params string[] prefs)
    {
        File.WriteAllLines(prefsFile, prefs);
        Relaunch(seed);
    }

    /// <summary>A new process on the prefs that the last one saved.</summary>
    protected void Relaunch(int seed = 7)
    {
        foreach (var type in new[] { typeof(menuscript), typeof(highscore) })
            type.GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Game = new Game(Output, prefsFile, seed, paced: false);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        Output.GetStringBuilder().Clear();
        foreach (var command in commands) Game.Run(command);
        return Output.ToString();
    }

    protected void Wait(float seconds) => Game.Wait(seconds);

    protected string ToGame() => Do("click playbutton", "click playbutton (1)", "wait 2");

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Label(string name) => Get<Text>(name).text;
    protected static int Saved(string key) => PlayerPrefs.GetInt(key);
    protected static int Count(string name) => EngineHost.ActiveObjects().Count(go => go.name == name);
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>Pops every enemy balloon with the pin tip.</summary>
    protected void PopAll()
    {
        while (Shown("balloon(Clone)")) Do("hit PinTip balloon(Clone)");
        Do("wait 0.1");
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
        Assert.Empty(EngineHost.Exceptions);
    }
}
