/*
 * Drives the game scene end to end through Play. Each test starts a fresh run from scene 0 with
 * its own preferences, steps frames with "wait", "tap" and "key" commands, and then checks engine
 * state, visible UI objects and captured console lines. ReadyForContacts and SendAtPlayer work as
 * a pair. The first stops the spawner and empties the pool, and the second sends one object at the
 * player in a chosen lane, so each contact the tests check comes from one known object. Tests
 * share static state such as UI.instance, PlayerPrefs and Time.timeScale, and they run one at a
 * time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run in the game scene.</summary>
public class GameTests
{
    /// <summary>
    /// This is looked up through the Controlls-tagged object on every read, so after a scene load
    /// it gives the new object's AudioSource rather than a destroyed one.
    /// </summary>
    static AudioSource Music => Play.Guis.GetComponent<AudioSource>();

    /// <summary>
    /// Music, the HUD and the hints appear only after the first tap on the game scene, and
    /// musicOnOff=0 keeps the music off.
    /// </summary>
    [Fact]
    public void TheTapAfterLoadingStartsTheRunWithMusicHudSteeringAndHints()
    {
        Play.Start();
        Play.ToMenu();
        // The 1.5 s wait ends while the loading screen is still up, before scene 2 has loaded.
        Play.Run("tap play.png", "wait 1", "tap newGame.png", "wait 1", "tap yes.png", "wait 1.5");
        Assert.NotNull(Play.Shown("loading.png"));
        Play.WaitFor(() => Application.loadedLevel == 2);
        Play.Run("wait 0.5");
        Assert.NotNull(Play.Shown("tapToContinue.png"));
        Spawner spawner = Play.Manager.spawnerScr;
        // Nothing spawns until the player taps the screen.
        Assert.False(spawner.gameStart);

        // 640, 360 is the centre of the 1280x720 screen.
        Play.Run("tap 640 360");
        Assert.True(spawner.gameStart);
        Play.Run("wait 0.6");
        Assert.True(Music.isPlaying);
        Assert.Same(Scenes.music, Music.clip);
        Play.Run("wait 2");
        Assert.NotNull(Play.Shown("pauseButton.png"));
        Assert.Equal(2, UI.instance.visible().Count(o => o.shows == "tloCzarne.png" && o.height == 504));
        Assert.NotNull(Play.Shown("tapLeft.png"));

        // A second run with music switched off reaches the same point, which shows that the
        // preference is read at start.
        Play.StartRun("musicOnOff=0");
        Assert.False(Music.isPlaying);
    }

    /// <summary>
    /// Lanes are 2 units apart at x = -4, -2, 0, 2, 4. A tap in the left half moves one lane left
    /// and a tap at x 1000 moves one lane right. tors holds one model per lane, and only the
    /// current lane's model is active.
    /// </summary>
    [Fact]
    public void EachTouchMovesOneLaneWithinTheFiveAndShowsOnlyThatLanesModel()
    {
        Play.StartRun();
        MyPlayer player = Play.Manager.playerScr;
        Play.Run("wait 3", "tap 200 600", "wait 0.5");
        Assert.Equal(-2f, player.transform.position.x, 1);
        Assert.True(player.transform.rotation.z != 0 || player.transform.rotation.y != 0);
        // From -2, the first tap reaches -4. The second would go past the edge, so the player
        // stays at -4 with tors[0] active.
        Play.Run("tap 200 600", "tap 200 600", "wait 0.5");
        Assert.Equal(-4f, player.transform.position.x, 1);
        Assert.Equal(new[] { true, false, false, false, false }, player.tors.Select(t => t.active));

        // Five right taps from -4 go to -2, 0, 2 and 4, and the fifth is ignored at the edge.
        for (int i = 0; i < 5; i++) Play.Run("tap 1000 600");
        Play.Run("wait 0.5");
        Assert.Equal(4f, player.transform.position.x, 1);
        Assert.Equal(new[] { false, false, false, false, true }, player.tors.Select(t => t.active));

        // An upward drag from y 600 to y 50 must not change lanes. The left tap that follows moves
        // exactly one lane, from 4 to 2.
        UI.instance.touchDown(1000, 600);
        Play.Run("wait 0.1");
        UI.instance.touchUp(1000, 50);
        Play.Run("tap 200 600", "wait 0.5");
        Assert.Equal(2f, player.transform.position.x, 1);
    }

    /// <summary>
    /// The pool appears between about 8.5 and 9.5 s into the run. Enemies use only lane positions,
    /// stay short of z 40 and are taken from the level's budget of 50. Spawn chooses the object
    /// type from the manager's flags.
    /// </summary>
    [Fact]
    public void WavesComeFromFreeSpawnPointsUseTheBudgetAndReturnToThePool()
    {
        Play.StartRun();
        Spawner spawner = Play.Manager.spawnerScr;
        Play.Run("wait 8.5");
        Assert.Null(spawner.enemyPool);
        // The 1 s limit bounds the pool's creation to just after the 8.5 s mark.
        Play.WaitFor(() => spawner.enemyPool != null, 1);

        Play.Run("wait 3");
        GameObject[] enemies = Engine.ActiveObjects.Where(o => o.name == "Enemy").ToArray();
        Assert.NotEmpty(enemies);
        Assert.Equal(enemies.Length, spawner.enemyPool.GetActiveCount());
        Assert.All(enemies, e => Assert.Contains(Mathf.Round(e.transform.position.x), new[] { -4f, -2f, 0f, 2f, 4f }));
        Assert.All(enemies, e => Assert.True(e.transform.position.z < 40));
        // Worked example: with 3 enemies active, at most 47 of the budget can remain.
        Assert.True(Play.Manager.actualEnemiesInLevel <= 50 - enemies.Length);

        GameManager manager = Play.Manager;
        manager.powers = 1;
        // powers = 1 turns the next spawn into a PowerUp.
        Assert.Equal("PowerUp", spawner.enemyPool.Spawn(new Vector3(-4, 0, 40), Quaternion.Euler(0, 180, 0)).tag);
        manager.powers = 0;
        manager.spawnLife = true;
        manager.addLives = 1;
        // With spawnLife set and lives below maxNewLifes, the spawn is a LifePowerUp. Setting
        // maxNewLifes equal to lives makes the next spawn a plain Enemy.
        manager.maxNewLifes = manager.lives + 1;
        Assert.Equal("LifePowerUp", spawner.enemyPool.Spawn(new Vector3(-4, 0, 40), Quaternion.Euler(0, 180, 0)).tag);
        manager.maxNewLifes = manager.lives;
        Assert.Equal("Enemy", spawner.enemyPool.Spawn(new Vector3(-4, 0, 40), Quaternion.Euler(0, 180, 0)).tag);

        // Stopping new waves lets the final wait see the pool empty. The object spawned at z 0
        // returns to the pool only after it has passed below z -2.5.
        spawner.gameStart = false;
        GameObject last = spawner.enemyPool.Spawn(new Vector3(4, 0, 0), Quaternion.Euler(0, 180, 0));
        Play.WaitFor(() => !last.active, 3);
        Assert.True(last.transform.position.z < -0.5f - 2);
        // The 20 s limit gives every enemy still on screen time to pass and be returned.
        Play.WaitFor(() => spawner.enemyPool.GetActiveCount() == 0, 20);
    }

    /// <summary>
    /// On normal difficulty, level 1 (Limbo) begins about 4 s into the scene. Later levels follow,
    /// each with its banner, achievement and effects, and the reached level is saved to the
    /// preferences file.
    /// </summary>
    [Fact]
    public void LevelsComeInTurnWithBannerAchievementEffectsAndTheSavedLevel()
    {
        Play.Start("diffLvl=1");
        Play.ToMenu();
        Play.NewGame();
        Play.Run("wait 3.9");
        Assert.Equal(0, Play.Manager.actualLevel);
        Play.Run("wait 0.2");
        GameManager manager = Play.Manager;
        Assert.Equal(GameManager.levels.Limbo, manager.levelType);
        Assert.Equal(50, manager.actualEnemiesInLevel);
        Assert.Equal(2, manager.maxEnemiesInLine);
        Assert.True(Play.Printed("maxSpeed 13 | minSpawnRate  | 0.25"));
        Assert.True(Play.Printed("[games] achievement ACHIEVEMENT_ID_1 100%"));
        Assert.Contains("actualLevel=1", File.ReadAllText(Play.PrefsFile));

        // Fifty calls, matching Limbo's budget of 50, move the game on to Lustful at speed 13.
        for (int i = 0; i < 50; i++) manager.levelActualization();
        Assert.Equal(GameManager.levels.Lustful, manager.levelType);
        Assert.Equal(13f, manager.Speed, 2);
        Assert.True(manager.Devil.active);
        Play.Run("wait 0.2");
        // The banner shows the level number in Roman numerals 0.2 s after the change.
        Assert.Equal("II", Play.Guis.aLevelNumber.text);
        Assert.Equal("Lustful", Play.Guis.aLevel.text);

        while (manager.actualLevel < 10) manager.levelActualization();
        // Reaching level 10 turns on every listed effect, reports the tenth achievement and saves
        // 10.
        Assert.Equal(GameManager.levels.CenterOfHell, manager.levelType);
        Assert.True(manager.fireRain.active && manager.smokeDust.active && manager.DiabloFire[1].active && manager.Devil4.active);
        Assert.True(Play.Printed("[games] achievement ACHIEVEMENT_ID_10 100%"));
        Assert.Equal(10, PlayerPrefs.GetInt("actualLevel"));
    }

    /// <summary>An object of the pool sent at the player from 2.1 units ahead in lane x.</summary>
    static GameObject SendAtPlayer(float x)
    {
        Spawner spawner = Play.Manager.spawnerScr;
        // The 180° turn about y points the object back along -z, toward the player.
        return spawner.enemyPool.Spawn(new Vector3(x, 0, 1.6f), Quaternion.Euler(0, 180, 0));
    }

    /// <summary>
    /// Returns the manager with spawning stopped, the pool empty and the power and life flags
    /// cleared, so the next SendAtPlayer gives an ordinary Enemy.
    /// </summary>
    static GameManager ReadyForContacts(string prefs = "")
    {
        Play.StartRun(prefs);
        Spawner spawner = Play.Manager.spawnerScr;
        // The 11 s limit covers the pool's creation at about 9 s into the run.
        Play.WaitFor(() => spawner.enemyPool != null, 11);
        spawner.gameStart = false;
        spawner.enemyPool.UnspawnAll();
        GameManager manager = Play.Manager;
        manager.powers = 0;
        manager.spawnLife = false;
        return manager;
    }

    /// <summary>
    /// An object in lane 2 passes beside the player without effect. A hit in lane 0 costs a life,
    /// and a second hit straight after it costs nothing. A pickup adds score, shakes the camera
    /// briefly and is worth more at a higher level. A life pickup adds a life.
    /// </summary>
    [Fact]
    public void HitsCostALifeWithProtectionAndPickupsScoreByLevelOrAddALife()
    {
        GameManager manager = ReadyForContacts();
        MyPlayer player = manager.playerScr;
        GameObject beside = SendAtPlayer(2);
        Play.WaitFor(() => beside.transform.position.z < -1, 2);
        Assert.Equal(3, manager.lives);

        SendAtPlayer(0);
        Play.WaitFor(() => manager.lives == 2, 1);
        Assert.Contains(player.enemySound, player.GetComponent<AudioSource>().oneShots);
        Assert.True(player.enemyHitEffect.isPlaying);
        Assert.True(Play.Guis.isDevils);
        // Sent right after the hit, this object arrives during the protection window, so lives
        // stays at 2.
        GameObject protectedFrom = SendAtPlayer(0);
        Play.WaitFor(() => protectedFrom.transform.position.z < -1, 1);
        Assert.Equal(2, manager.lives);
        // After 0.5 s the protection has ended, and the next hit costs a life.
        Play.Run("wait 0.5");
        SendAtPlayer(0);
        Play.WaitFor(() => manager.lives == 1, 1);

        manager.powers = 1;
        Vector3 camera = manager.transform.position;
        SendAtPlayer(0);
        Play.WaitFor(() => manager.score == 100, 1);
        Assert.True(Play.Guis.isAngels);
        Assert.True(player.getStarEffect.isPlaying);
        // The camera is moved by the pickup and is back in place 0.5 s later.
        Assert.NotEqual(camera, manager.transform.position);
        Play.Run("wait 0.5");
        Assert.Equal(camera, manager.transform.position);
        manager.actualLevel = 3;
        SendAtPlayer(0);
        // Worked example: the first pickup gave 100 and this one, at level 3, gives 150, for a
        // total of 250.
        Play.WaitFor(() => manager.score == 250, 1);
        // The score is shown padded to six digits.
        Assert.NotNull(Play.Shown("\"000250\""));

        manager.powers = 0;
        manager.spawnLife = true;
        manager.addLives = 1;
        SendAtPlayer(0);
        Play.WaitFor(() => manager.lives == 2, 1);
        Play.Run("wait 0.1");
        Assert.Contains(player.newLifeSound, player.GetComponent<AudioSource>().oneShots);
        // The lives count is shown with a leading space.
        Assert.NotNull(Play.Shown("\" 2\""));
    }

    /// <summary>
    /// Pausing freezes game time, blocks steering, stops particles and slows the music's pitch down
    /// to 0. Resuming shows a countdown from 3 and restores everything within 4 s. Escape toggles
    /// pause in the same way.
    /// </summary>
    [Fact]
    public void PauseStopsTheGameAndResumeCountsBackToFullSpeed()
    {
        Play.StartRun();
        Play.Run("wait 3", "tap pauseButton.png", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Play.Shown("pause.png"));
        Assert.False(Play.Manager.playerScr.canControll);
        // Half a second in, the pitch is partway down, and it reaches 0 by 2.5 s, so it falls
        // gradually.
        Assert.InRange(Music.pitch, 0.01f, 0.99f);
        float frozen = Time.time;
        Play.Run("wait 2");
        // With timeScale at 0, Time.time does not advance.
        Assert.Equal(frozen, Time.time);
        Assert.Equal(0f, Music.pitch);
        ParticleSystem fire = Play.Manager.fireRain.GetComponent<ParticleSystem>();
        Assert.Equal(0f, fire.playbackSpeed);

        Play.Run("tap pauseResume.png", "wait 0.3");
        Assert.Equal("3", Play.Guis.unpauseCounter.text);
        Assert.False(Play.Guis.unpauseCounter.hidden);
        Play.Run("wait 4");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Music.pitch);
        Assert.Equal(1f, fire.playbackSpeed);
        Assert.True(Play.Manager.playerScr.canControll);
        Assert.Null(Play.Shown("pause.png"));

        // The second escape resumes through the same countdown.
        Play.Run("key escape", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Play.Run("key escape", "wait 4");
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// From pause, Main menu swaps the pause panel for a confirmation. No brings the pause panel
    /// back. Yes loads scene 1 with a new GUIs object, destroys the old one and the spawned enemy,
    /// and restores timeScale.
    /// </summary>
    [Fact]
    public void ExitToMenuAsksNoRestoresThePanelYesLoadsAFreshMenuWithThePoolCleared()
    {
        GameManager manager = ReadyForContacts();
        GameObject enemy = SendAtPlayer(4);
        GUIs old = Play.Guis;
        Play.Run("tap pauseButton.png", "wait 0.5", "tap pauseMainMenu.png");
        Assert.NotNull(Play.Shown("exitToMm.png"));
        Assert.Null(Play.Shown("pause.png"));
        Play.Run("tap no.png");
        Assert.NotNull(Play.Shown("pause.png"));
        Assert.Null(Play.Shown("yes.png"));

        Play.Run("tap pauseMainMenu.png", "tap yes.png");
        Assert.Equal(1, Application.loadedLevel);
        // Assert.False on an engine object relies on its bool conversion, which is false once the
        // object is destroyed.
        Assert.False(enemy);
        Assert.False(old);
        Assert.NotSame(old, Play.Guis);
        Assert.Equal(1f, Time.timeScale);
        // Waiting for the fresh menu to unlock leaves the scene settled before the test ends.
        Play.ToMenu();
    }

    /// <summary>
    /// A hit with one life left ends the run. After 1 s the game-over screen shows, the music stops
    /// and the score is posted to the board for the current difficulty. Continue restarts from
    /// level 1 with score 0 and three lives, whatever level had been reached.
    /// </summary>
    [Fact]
    public void GameOverPostsTheScoreAndContinueRestartsAtLevelOne()
    {
        GameManager manager = ReadyForContacts("diffLvl=1");
        manager.score = 1234;
        manager.lives = 1;
        SendAtPlayer(0);
        Play.WaitFor(() => manager.lives == 0, 1);
        Play.Run("wait 1");
        Assert.NotNull(Play.Shown("continued.png"));
        Assert.NotNull(Play.Shown("gameOver.png"));
        Assert.False(Music.isPlaying);
        Assert.True(Play.Printed("[games] score 1234 posted to LEADERBOARD_ID_2"));

        manager.actualLevel = 4;
        Play.Run("tap continued.png", "wait 5");
        Assert.Equal(1, manager.actualLevel);
        Assert.Equal(0, manager.score);
        Assert.Equal(3, manager.lives);
        Assert.True(Play.Manager.spawnerScr.gameStart);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Shown("continued.png"));
    }

    /// <summary>
    /// The banner loads within 0.4 s and is shown on the menu and in pause. It is hidden while
    /// playing. A full-screen ad is not shown at every game over. RemoveADS hides the banner and
    /// keeps it hidden in later pauses.
    /// </summary>
    [Fact]
    public void BannerOnMenuAndPauseHiddenInPlayAnAdAtGameOverAndRemoveAdsTurnsThemOff()
    {
        Play.Start();
        Play.Run("wait 0.4");
        Assert.True(Play.Printed("[ads] banner loaded"));
        Play.ToMenu();
        Play.Run("wait 0.2");
        Assert.True(AdmobAd.Instance().bannerShown);
        Play.NewGame();
        Play.Run("wait 0.5", "tap 640 360");
        Assert.False(AdmobAd.Instance().bannerShown);
        Play.Run("wait 3", "tap pauseButton.png", "wait 0.5");
        Assert.True(AdmobAd.Instance().bannerShown);
        Play.Run("tap pauseResume.png", "wait 4");
        Assert.False(AdmobAd.Instance().bannerShown);

        GameManager manager = Play.Manager;
        Spawner spawner = Play.Manager.spawnerScr;
        Play.WaitFor(() => spawner.enemyPool != null, 11);
        // Up to 20 game overs are tried, and the loop stops as soon as either ad message is
        // printed.
        for (int i = 0; i < 20 && !Play.Printed("ad shown") && !Play.Printed("interstitial shown"); i++)
        {
            manager.lives = 0;
            // Setting lives to 0 and calling gOver ends the run without needing a hit.
            manager.gOver();
            Play.Run("wait 1.5");
            Assert.True(Play.Printed("[ads] interstitial loaded"));
            // Continue and 5 s of waiting put the game back in play before the next round.
            Play.Run("tap continued.png", "wait 5");
        }
        Assert.True(Play.Printed("[ads] video ad shown") || Play.Printed("[ads] interstitial shown"));

        adsManager ads = Play.Guis.GetComponent<adsManager>();
        ads.CreateBanner();
        Assert.True(AdmobAd.Instance().bannerShown && AdmobAd.Instance().interstitialLoaded);
        ads.HideBanner();
        Assert.False(AdmobAd.Instance().bannerShown);
        ads.ShowBanner();
        Assert.True(AdmobAd.Instance().bannerShown);

        // After this, pausing no longer brings the banner back.
        Play.Guis.RemoveADS();
        Assert.False(AdmobAd.Instance().bannerShown);
        Assert.False(Play.Guis.showADS);
        Play.Run("tap pauseButton.png", "wait 0.5");
        Assert.False(AdmobAd.Instance().bannerShown);
    }
}
