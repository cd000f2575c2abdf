// The host's part of the engine: starts the world, runs the frames and turns the player's typed
// commands into input, printing what the player sees and hears.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game
{
    readonly TextWriter output;
    readonly bool paced;
    readonly Stopwatch clock = Stopwatch.StartNew();
    double played;

    /// <summary>Loads Scene_Menu; with paced set, frames keep to real time, as the clock that coinWait reads does.</summary>
    public Game(TextWriter output, string prefsFile, int seed, bool paced)
    {
        this.output = output;
        this.paced = paced;
        EngineHost.Reset(prefsFile, seed);
        EngineHost.Heard += (source, clip) => output.WriteLine("sound " + clip.name);
        EngineHost.AdShown += kind => output.WriteLine("ad " + kind + " shown");
        Scenes.Register();
        EngineHost.LoadFirstScene("Scene_Menu");
        Frame();
    }

    /// <summary>Lets the given time pass, frame by frame.</summary>
    public void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / EngineHost.FrameTime); frames > 0; frames--) Frame();
    }

    void Frame()
    {
        EngineHost.Step();
        played += EngineHost.FrameTime;
        if (paced && played * 1000 > clock.ElapsedMilliseconds) Thread.Sleep((int)(played * 1000 - clock.ElapsedMilliseconds));
    }

    /// <summary>Runs one command; false once the player quits. Frames follow until one has had a fixed step and
    /// none has just loaded a scene, so the next command meets a started scene.</summary>
    public bool Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        var rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "quit":
                return false;
            case "look":
                Look();
                break;
            case "click":
                var button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null) output.WriteLine("no button " + rest);
                else if (!EngineHost.Click(button)) output.WriteLine(rest + " cannot be pressed");
                break;
            case "tap":
            case "hold":
                float seconds = 0f;
                var name = words[0] == "tap" ? rest : string.Join(" ", words.Skip(1).SkipLast(1));
                if (words[0] == "hold" && !float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.WriteLine("hold NAME SECONDS"); break; }
                var target = GameObject.Find(name);
                if (target == null) { output.WriteLine("no object " + name); break; }
                EngineHost.Press(target);
                if (seconds > 0f) Wait(seconds); else Frame();
                EngineHost.Release();
                break;
            case "hit":
                Hit(words.Skip(1).ToArray());
                break;
            case "wait":
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var time)) Wait(time);
                else output.WriteLine("wait SECONDS");
                break;
            default:
                output.WriteLine("commands: look, click NAME, tap NAME, hold NAME SECONDS, hit NAME OTHER, wait SECONDS, quit");
                break;
        }
        do Frame(); while (EngineHost.FixedStepsLastFrame == 0 || EngineHost.SceneLoadedLastFrame);
        return true;
    }

    /// <summary>Names may hold spaces: the first split where both halves name an object wins.</summary>
    void Hit(string[] words)
    {
        for (int i = 1; i < words.Length; i++)
        {
            var a = GameObject.Find(string.Join(" ", words.Take(i)));
            var b = GameObject.Find(string.Join(" ", words.Skip(i)));
            if (a == null || b == null) continue;
            if (!EngineHost.Contact(a, b)) output.WriteLine("no contact");
            return;
        }
        output.WriteLine("hit NAME OTHER: both must be on the screen");
    }

    /// <summary>The scene's name, then each active Text, Button, shown Image and sprite; repeats are counted.</summary>
    void Look()
    {
        var lines = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        foreach (var go in EngineHost.ActiveObjects())
        {
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") lines.Add("text " + go.name + ": " + text.text);
            var button = go.GetComponent<Button>();
            if (button != null) lines.Add("button " + go.name + (button.IsInteractable() ? "" : " (cannot be pressed)"));
            var image = go.GetComponent<Image>();
            if (image != null && button == null && image.enabled && Visible(image.color)) lines.Add("image " + go.name + (image.sprite != null ? " " + image.sprite.name : ""));
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled && Visible(sprite.color)) lines.Add("sprite " + go.name);
        }
        foreach (var group in lines.GroupBy(l => l))
            output.WriteLine(group.Key + (group.Count() > 1 ? " x" + group.Count() : ""));
    }

    /// <summary>Whether an 8-bit screen would still show this colour: its alpha × 255 rounds to at least 1.</summary>
    static bool Visible(Color colour) => Math.Round(colour.a * 255f) >= 1;
}
