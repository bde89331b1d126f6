using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host's scenes and commands, with preferences of its own.</summary>
public static class Play
{
    public static StringWriter output;

    /// <summary>A new run from scene 0; prefs are "key=value" pairs separated by spaces.</summary>
    public static void Start(string prefs = "", AudioClip music = null)
    {
        string file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
        File.WriteAllText(file, prefs.Replace(' ', '\n'));
        Restart(file, music);
    }

    /// <summary>A new run that reads the preferences file a run before left.</summary>
    public static void Restart(string prefsFile, AudioClip music = null)
    {
        PlayGamesPlatform.Instance?.SignOut();
        output = new StringWriter();
        Console.SetOut(output);
        Game.Start(prefsFile, music);
        PrefsFile = prefsFile;
    }

    public static string PrefsFile { get; private set; }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) Game.Run(c);
    }

    /// <summary>Frames until the condition holds, failing after max seconds.</summary>
    public static void WaitFor(Func<bool> condition, float max = 10)
    {
        for (int i = 0; i < max * 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }

    /// <summary>The splash, then the menu until its buttons unlock.</summary>
    public static void ToMenu()
    {
        WaitFor(() => Application.loadedLevel == 1);
        WaitFor(() => Shown("play.png") is UIButton play && !play.disabled);
    }

    /// <summary>From the menu: Play, New game, Yes, until the game scene has loaded.</summary>
    public static void NewGame()
    {
        Run("tap play.png", "wait 1", "tap newGame.png", "wait 1", "tap yes.png");
        WaitFor(() => Application.loadedLevel == 2);
    }

    /// <summary>A new run, on to the game scene and the tap that starts play.</summary>
    public static void StartRun(string prefs = "")
    {
        Start(prefs);
        ToMenu();
        NewGame();
        Run("wait 0.5", "tap 640 360");
    }

    public static GUIs Guis => GameObject.FindWithTag("Controlls").GetComponent<GUIs>();
    public static GameManager Manager => GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    public static GameObject Named(string name) => Engine.ActiveObjects.First(o => o.name == name);

    /// <summary>The front-most visible UI object showing this image or "text".</summary>
    public static UIObject Shown(string name) => UI.instance ? UI.instance.visible().FirstOrDefault(o => o.shows == name) : null;

    public static bool Printed(string text) => output.ToString().Contains(text);

    public static void TapAt(UIObject o) => Game.Tap(o.rect.x + o.rect.width / 2, o.rect.y + o.rect.height / 2);
}
