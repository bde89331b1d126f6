using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: it does the engine's part, building the scenes and running frames of 1/60 s from
/// typed commands (wait S, tap X Y, tap NAME, key NAME, look, quit).
/// </summary>
public static class Game
{
    /// <summary>Starts at scene 0, with the preferences in prefsPath and the music clip (silence when null).</summary>
    public static void Start(string prefsPath, AudioClip music)
    {
        Scenes.music = music ?? AudioClip.Create("music", 48000, 1, 48000, false);
        Engine.sceneBuilder = Scenes.Build;
        Engine.Reset(prefsPath);
        Engine.LoadScene(0);
    }

    /// <summary>Runs one command; false once the run has ended.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return !Engine.quit;
        switch (words[0])
        {
            case "wait" when words.Length == 2:
                if (Number(words[1], out float seconds)) Wait(seconds);
                break;
            case "tap" when words.Length == 3:
                if (Number(words[1], out float x) && Number(words[2], out float y)) Tap(x, y);
                break;
            case "tap" when words.Length == 2:
                UIObject button = UI.instance ? UI.instance.visible().FirstOrDefault(b => b is UIButton && b.shows == words[1]) : null;
                if (button == null) Console.WriteLine("no button showing " + words[1]);
                else Tap(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
                break;
            case "key" when words.Length == 2:
                Input.Press(words[1]);
                Frames(2);
                break;
            case "look" when words.Length == 1:
                Look(Console.Out);
                break;
            case "quit" when words.Length == 1:
                Engine.quit = true;
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
        return !Engine.quit;
    }

    static bool Number(string word, out float value)
    {
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0) return true;
        Console.WriteLine("bad number: " + word);
        return false;
    }

    public static void Wait(float seconds) => Frames((int)Math.Round(seconds / Engine.FrameTime));

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>A touch pressed at a screen point in one frame and released in the next.</summary>
    public static void Tap(float x, float y)
    {
        if (UI.instance) UI.instance.touchDown(x, y);
        Frames(1);
        if (UI.instance) UI.instance.touchUp(x, y);
        Frames(1);
    }

    /// <summary>What a screen would show: the visible UI front to back, what was drawn, and the active world objects.</summary>
    public static void Look(TextWriter output)
    {
        output.WriteLine("ui, front to back:");
        if (UI.instance)
            foreach (UIObject o in UI.instance.visible())
                output.WriteLine("  " + o.shows + " " + o.rect + " alpha " + o.color.a.ToString("0.00", CultureInfo.InvariantCulture)
                    + (o is UIButton b && b.disabled ? " disabled" : ""));
        output.WriteLine("drawn:");
        foreach (var d in GUI.drawn) output.WriteLine("  " + (d.Value.name ?? "texture " + d.Value.width + "x" + d.Value.height) + " " + d.Key);
        output.WriteLine("world:");
        foreach (GameObject o in Engine.ActiveObjects) output.WriteLine("  " + o.name + " [" + o.tag + "] " + o.transform.position);
    }
}
