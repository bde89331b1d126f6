/*
 * Checks the splash scene, the menu and the screens it opens. Each test starts from Play.Start
 * with preferences written as text, then reads back PlayerPrefs, the preferences file, printed
 * lines and UI state. Toggles lists the visible options toggles in vertical order, so their
 * indexes stay the same from run to run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The splash, the menu and what it opens.</summary>
public class MenuTests
{
    /// <summary>
    /// The splash draws black over the full 1280x720 screen first, then the splash texture. A
    /// texture larger than the screen is scaled down to fill it, and a smaller one is centred at
    /// its own size.
    /// </summary>
    [Fact]
    public void SplashIsDrawnOverBlackScaledDownNeverUpThenTheMenuLoads()
    {
        Play.Start();
        Play.Run("wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("(0, 0, 1280 x 720)", GUI.drawn[0].Key.ToString());
        Assert.Equal("splash", GUI.drawn[1].Value.name);
        Assert.Equal("(0, 0, 1280 x 720)", GUI.drawn[1].Key.ToString());

        Play.Named("Splash").GetComponent<InitGameSplashScreen>().splash = new Texture2D(400, 300) { name = "small" };
        Play.Run("wait 0.05");
        // Worked example: (1280 - 400) / 2 = 440 and (720 - 300) / 2 = 210.
        Assert.Equal("(440, 210, 400 x 300)", GUI.drawn[1].Key.ToString());

        Play.Run("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        // Once scene 1 has loaded, nothing is drawn by the splash any more.
        Assert.Empty(GUI.drawn);
        Assert.NotNull(GameObject.FindWithTag("Controlls"));
    }

    /// <summary>
    /// Play stays disabled while the menu comes in. With online scores on, the player is signed in
    /// and High scores is enabled at full alpha. With them off, there is no sign-in and the button
    /// is disabled at half alpha.
    /// </summary>
    [Fact]
    public void MenuComesInUnlocksAndSignsInOnlyWhenOnlineScoresAreOn()
    {
        Play.Start();
        Play.WaitFor(() => Play.Shown("play.png") != null);
        Assert.True(((UIButton)Play.Shown("play.png")).disabled);
        Play.ToMenu();
        Assert.NotNull(Play.Shown("escapeLogo.png"));
        Assert.NotNull(Play.Shown("normal.png"));
        Assert.Equal(2, UI.instance.visible().Count(o => o.shows == "skull.png"));
        Assert.True(Play.Printed("[games] signed in"));
        Play.Run("wait 0.2");
        UIButton highScores = (UIButton)Play.Shown("highscores.png");
        Assert.False(highScores.disabled);
        Assert.Equal(1f, highScores.color.a);

        Play.Start("OnlineHighScores=0 diffLvl=2");
        Play.ToMenu();
        Play.Run("wait 2");
        Assert.False(Play.Printed("signed in"));
        Assert.NotNull(Play.Shown("hard.png"));
        highScores = (UIButton)Play.Shown("highscores.png");
        Assert.True(highScores.disabled);
        Assert.Equal(0.5f, highScores.color.a, 3);
    }

    /// <summary>
    /// Sorting by rect.y keeps the index order fixed: sound, then music, then online scores. The
    /// list is empty when the options screen is closed.
    /// </summary>
    static UIToggleButton[] Toggles() =>
        UI.instance.visible().OfType<UIToggleButton>().OrderBy(t => t.rect.y).ToArray();

    /// <summary>
    /// Each toggle's selected state is the inverse of its saved value, for example soundOnOff=1
    /// gives an unselected toggle showing on.png. Both OK and escape save the changes.
    /// </summary>
    [Fact]
    public void OptionsShowTheSavedPreferencesAndSaveTheTogglesInverted()
    {
        Play.Start("soundOnOff=1 musicOnOff=0 OnlineHighScores=1");
        Play.ToMenu();
        Play.Run("tap options.png", "wait 2.5");
        UIToggleButton[] toggles = Toggles();
        Assert.Equal(new[] { false, true, false }, toggles.Select(t => t.selected));
        Assert.Equal(new[] { "on.png", "off.png", "on.png" }, toggles.Select(t => t.shows));

        Play.TapAt(toggles[0]);
        Play.Run("tap ok.png");
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        Assert.Equal(0, PlayerPrefs.GetInt("musicOnOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("OnlineHighScores"));
        Assert.Contains("soundOnOff=0", File.ReadAllText(Play.PrefsFile));
        Play.ToMenu();
        Assert.Empty(Toggles());

        Play.Run("tap options.png", "wait 2.5");
        Play.TapAt(Toggles()[1]);
        // Escape closes the options and still saves the flipped music toggle.
        Play.Run("key escape");
        Assert.Equal(1, PlayerPrefs.GetInt("musicOnOff"));
        Play.ToMenu();
    }

    /// <summary>
    /// Each tap moves the difficulty one step through a cycle, starting from the default normal:
    /// hard, easy, normal, hard. Four taps end on hard, saved as diffLvl 2. On hard, the speed is
    /// 14 and the spawn rate is 0.15, against 13 and 0.25 on normal.
    /// </summary>
    [Fact]
    public void DifficultyCyclesEasyNormalHardIsSavedAndShiftsTheLevelTargets()
    {
        Play.Start();
        Play.ToMenu();
        string[] shown = new string[4];
        for (int i = 0; i < 4; i++)
        {
            Play.Run("tap diffLevel.png");
            // The ?? chain records whichever difficulty image is currently shown.
            shown[i] = Play.Shown("hard.png")?.shows ?? Play.Shown("easy.png")?.shows ?? Play.Shown("normal.png")?.shows;
        }
        Assert.Equal(new[] { "hard.png", "easy.png", "normal.png", "hard.png" }, shown);
        Assert.Equal(2, PlayerPrefs.GetInt("diffLvl"));

        Play.NewGame();
        Play.WaitFor(() => Play.Manager.actualLevel == 1);
        Assert.True(Play.Printed("diffLVL - Hard"));
        Assert.True(Play.Printed("maxSpeed 14 | minSpawnRate  | 0.15"));
        for (int i = 0; i < 50; i++) Play.Manager.levelActualization();
        Assert.Equal(GameManager.levels.Lustful, Play.Manager.levelType);
        Assert.Equal(14f, Play.Manager.Speed, 2);
        Assert.Equal(0.15f, Play.Manager.spawnRate, 3);
    }

    [Fact]
    public void RateMeOpensTheStoreAddressOfTheSceneFlag()
    {
        Play.Start();
        Play.ToMenu();
        Play.Run("tap rateMe.png");
        // Only the start of the address is checked, so any id after it passes.
        Assert.True(Play.Printed("[app] open address market://details?id="));
    }

    /// <summary>
    /// diffLvl=2 opens the board printed as LEADERBOARD_ID_3. With online scores off, no
    /// leaderboard line is printed.
    /// </summary>
    [Fact]
    public void HighScoresShowsTheSavedDifficultysBoardOnlyWhenSignedIn()
    {
        Play.Start("diffLvl=2");
        Play.ToMenu();
        Play.Run("tap highscores.png");
        Assert.True(Play.Printed("[games] leaderboard LEADERBOARD_ID_3 shown"));

        Play.Start("OnlineHighScores=0");
        Play.ToMenu();
        Play.Run("tap highscores.png");
        Assert.False(Play.Printed("leaderboard"));
    }

    /// <summary>
    /// Escape on the menu opens a quit dialog and locks Play. No closes the dialog and unlocks
    /// Play. Yes signs out and quits.
    /// </summary>
    [Fact]
    public void BackOnTheMenuAsksToQuitNoUnlocksTheMenuYesSignsOutAndQuits()
    {
        Play.Start();
        Play.ToMenu();
        Play.Run("key escape", "wait 0.6");
        Assert.NotNull(Play.Shown("exitGame.png"));
        Assert.True(((UIButton)Play.Shown("play.png")).disabled);
        Play.Run("tap no.png");
        Assert.Null(Play.Shown("yes.png"));
        Assert.False(((UIButton)Play.Shown("play.png")).disabled);

        Play.Run("wait 1.2", "key escape", "wait 0.6", "tap yes.png");
        Assert.True(Engine.quit);
        Assert.True(Play.Printed("[games] signed out"));
    }

    /// <summary>
    /// The chooser closes on escape. New game asks for confirmation and, on Yes, starts at level 1.
    /// Tapping tloCzarne.png continues at the level saved in the preferences.
    /// </summary>
    [Fact]
    public void ChooserClosesOnBackConfirmsANewGameAndContinuesAtTheSavedLevel()
    {
        Play.Start();
        Play.ToMenu();
        Play.Run("tap play.png", "wait 1");
        Assert.NotNull(Play.Shown("newGame.png"));
        Assert.NotNull(Play.Shown("play.png"));
        Play.Run("key escape", "wait 1");
        Assert.Null(Play.Shown("newGame.png"));
        Assert.False(((UIButton)Play.Shown("play.png")).disabled);

        Play.Run("tap play.png", "wait 1", "tap newGame.png", "wait 1");
        Assert.NotNull(Play.Shown("yes.png"));
        Assert.Null(Play.Shown("newGame.png"));
        Play.Run("tap no.png", "wait 1");
        Assert.False(((UIButton)Play.Shown("newGame.png")).disabled);
        Play.Run("tap newGame.png", "wait 1", "tap yes.png");
        Play.WaitFor(() => Application.loadedLevel == 2);
        Play.WaitFor(() => Play.Manager.actualLevel == 1);
        Assert.Equal(GameManager.levels.Limbo, Play.Manager.levelType);

        // Overwriting the file and calling Restart makes the new run read actualLevel=3, whereas
        // Start would write a fresh file.
        File.WriteAllText(Play.PrefsFile, "actualLevel=3");
        Play.Restart(Play.PrefsFile);
        Play.ToMenu();
        Play.Run("tap play.png", "wait 1", "tap tloCzarne.png");
        Play.WaitFor(() => Application.loadedLevel == 2);
        Play.WaitFor(() => Play.Manager.actualLevel == 3);
        Assert.Equal(GameManager.levels.Gluttonous, Play.Manager.levelType);
    }
}
