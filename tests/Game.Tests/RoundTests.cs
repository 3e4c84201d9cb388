/*
 * Tests one round of play. Each test starts a fresh game through StartRound, which builds the
 * scene with TestGame.Start and clicks Play. It then feeds the game scripted drags, taps, waits
 * and clicks, or touches queued one frame at a time. It checks player status, hoop positions,
 * score, screen text, the host's printed log lines and saved prefs. Hoops are found by name under
 * the Hoops object: hoop0 holds the ball at the start, and each docking adds the next numbered
 * hoop. TestGame.Aim reads the current hoop positions, so it must be called only after the hoops
 * it needs exist.
 */
using System.Linq;
using Plugins = SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Gives the home screen a second, clicks Play and waits two seconds so the round is ready
    /// before a test acts. A prefs path, when given, lets a later TestGame.Start reload the same
    /// saved data.
    /// </summary>
    static GameManager StartRound(string prefs = null)
    {
        GameManager gm = TestGame.Start(prefs);
        TestGame.Run("wait 1", "click PlayButton", "wait 2");
        return gm;
    }

    // Straight up from the old hoop, whose colliders are gone: the ball falls out of the view.
    const string Miss = "drag 360 600 360 450";

    /// <summary>
    /// Returns null when no hoop has that number, so Hoop(2) is only usable once a docking has
    /// added it.
    /// </summary>
    static Transform Hoop(int index)
    {
        return GameObject.Find("Hoops").transform.Find("hoop" + index);
    }

    /// <summary>
    /// Queues one touch for finger 0 and runs exactly one frame, so a test can stop between the
    /// Began, Moved and Ended phases and check the state there, which a whole drag command would
    /// not allow.
    /// </summary>
    static void Touch(float x, float y, TouchPhase phase)
    {
        Input.QueueTouch(new Vector2(x, y), phase, 0);
        PlayerCommands.Frame();
    }

    [Fact]
    public void ARoundStartsWithTheBallDockedInTheFirstHoop()
    {
        GameManager gm = StartRound();
        // The seed fixed by TestGame.Start puts the first two hoops at mirrored spots, left and
        // low then right and high, with hoop1 counted as the last hoop added.
        Assert.Equal(new Vector3(-2.5f, -1, 0), Hoop(0).position);
        Assert.Equal(new Vector3(2.5f, 1, 0), Hoop(1).position);
        Assert.Equal(1, gm.levelManager.lastHoopIndex);
        Assert.Equal(PlayerStatus.Docking, gm.activePlayerManager.playerStatus);
        Assert.Equal("hoop0", gm.activePlayerManager.transform.parent.name);
        Assert.Equal(0, gm.Score);
        Assert.Equal("basketball", gm.costumeManager.charMat.mainTexture.name);
        Assert.Equal(34, GameObject.Find("TheGreatWall").transform.childCount);
        // Screen text may carry carriage returns, which are removed so that the two-line block
        // matches.
        Assert.Contains("== InGameCanvas\n  ScoreText: 0", PlayerCommands.ScreenText().Replace("\r", ""));
        TestGame.NoErrors();
    }

    [Fact]
    public void PullingDownAimsAndShowsThePathAndLettingGoThrows()
    {
        GameManager gm = StartRound();
        // The finger starts at (360, 600) and moves down and left in two frames; pulling below the
        // start point aims, tilts hoop0 and shows the projected path.
        Touch(360, 600, TouchPhase.Began);
        Touch(330, 500, TouchPhase.Moved);
        Touch(300, 400, TouchPhase.Moved);
        Assert.Equal(PlayerStatus.Aiming, gm.activePlayerManager.playerStatus);
        Assert.NotEqual(Quaternion.identity, Hoop(0).rotation);
        Assert.True(GameObject.Find("ProjectileContainer") != null);

        // Lifting the finger at the last moved point releases the throw.
        Touch(300, 400, TouchPhase.Ended);
        Assert.Equal(PlayerStatus.Flying, gm.activePlayerManager.playerStatus);
        Assert.True(TestGame.Printed("[sound] throwing"));
        // A second after the throw, the launch hoop has been deactivated.
        TestGame.Run("wait 1");
        Assert.False(Hoop(0).gameObject.activeSelf);
    }

    [Fact]
    public void AFingerLostWhileAimingIsLetGoAndTheNextTouchStartsAfresh()
    {
        GameManager gm = StartRound();
        Touch(360, 600, TouchPhase.Began);
        Touch(330, 500, TouchPhase.Moved);
        Touch(300, 400, TouchPhase.Moved);
        // In the background the finger is lost with no Ended phase; a tap afterwards is no pull.
        TestGame.Run("pause", "resume", "click ResumeButton", "wait 0.5", "tap 360 300", "wait 0.5");
        // The tap after resuming must neither aim nor throw, so the ball is still docking and no
        // throwing sound was ever printed.
        Assert.Equal(PlayerStatus.Docking, gm.activePlayerManager.playerStatus);
        Assert.False(TestGame.Printed("[sound] throwing"));
    }

    [Fact]
    public void AWeakAnUpwardOrATooHighDragPutsTheBallBack()
    {
        GameManager gm = StartRound();
        Vector3 dock = Hoop(0).GetComponent<Hoop>().stableDockPosition;
        // The first drag pulls down only 20 pixels, the second goes 200 up, and the third starts
        // at y 1100. Each must return the ball to within 0.1 of hoop0's dock point, with hoop0
        // back unrotated.
        foreach (string drag in new[] { "drag 360 600 360 580", "drag 360 600 360 800", "drag 360 1100 360 800" })
        {
            TestGame.Run(drag, "wait 0.5");
            Assert.Equal(PlayerStatus.Docking, gm.activePlayerManager.playerStatus);
            Assert.True((dock - gm.activePlayerManager.transform.position).magnitude < 0.1f);
            Assert.Equal(Quaternion.identity, Hoop(0).rotation);
        }
        Assert.False(TestGame.Printed("[sound] throwing"));
    }

    [Fact]
    public void DockingScoresOneOrTwoOffTheWallAndAddsAHoopOnTheOtherSide()
    {
        GameManager gm = StartRound();
        // Docks near hoop1's rim while moving outward: the hoop holds it and the round goes on.
        TestGame.Run("drag 360 700 326.6 493.4", "wait 5");
        Assert.Equal("hoop1", gm.activePlayerManager.transform.parent.name);
        // Being within 1.2 units of hoop1's centre shows the ball rests in the hoop and not
        // somewhere away from it.
        Assert.InRange((gm.activePlayerManager.transform.position - Hoop(1).position).magnitude, 0, 1.2f);
        Assert.True(gm.play);
        Assert.Equal(1, gm.Score);
        Assert.True(TestGame.Printed("[popup] +1") && TestGame.Printed("[sound] correctHit"));
        Transform next = Hoop(2);
        // The added hoop goes to the left side, between 3 and 5 units above hoop1's height of 1.
        Assert.True(next.position.x < 0);
        Assert.InRange(next.position.y, 1 + 2, 1 + 5);

        // Off the wall into the first hoop far enough from the middle for a bank shot.
        int target = 2;
        // Throws straight into each following hoop until reaching the first one at least 4 units
        // from the middle; target ends as that hoop's number.
        for (; Mathf.Abs(Hoop(target).position.x) < 4; target++) TestGame.Run(TestGame.Aim(target), "wait 2");
        float score = gm.Score;
        // With offTheWall, Aim mirrors the target across the wall on its side, so the ball bounces
        // off the bricks into it; that bank shot must add two instead of one.
        TestGame.Run(TestGame.Aim(target, offTheWall: true), "wait 2");
        Assert.Equal("hoop" + target, gm.activePlayerManager.transform.parent.name);
        Assert.Equal(score + 2, gm.Score);
        Assert.True(TestGame.Printed("[popup] +2"));
        TestGame.NoErrors();
    }

    [Fact]
    public void AGemOnTheNextHoopIsCollectedAndKept()
    {
        string prefs = TestGame.NewPrefsPath();
        GameManager gm = StartRound(prefs);
        // Whether hoop1 carries a gem depends on the seed, so one is spawned there when it is
        // missing.
        if (Hoop(1).GetComponentInChildren<Gem>() == null) gm.gemManager.SpawnGem(Hoop(1).gameObject, Hoop(1).position);
        TestGame.Run(TestGame.Aim(1), "wait 2");
        Assert.Equal(1, gm.gemManager.GemCount);
        Assert.True(TestGame.Printed("[sound] itemCollected") && TestGame.Printed("[popup] +10"));
        Assert.Null(Hoop(1).GetComponentInChildren<Gem>());
        // The gem counter on screen reads x1.
        Assert.Contains("Text: x1", PlayerCommands.ScreenText());

        // Quitting and saving prefs, then starting a new game on the same prefs file, checks that
        // the gem count was stored.
        TestGame.Run("quit");
        PlayerPrefs.Save();
        Assert.Equal(1, TestGame.Start(prefs).gemManager.GemCount);
    }

    [Fact]
    public void TheCameraClimbsWithTheDockedBallAndTheBricksFollow()
    {
        GameManager gm = StartRound();
        // Records the lowest brick height before climbing; after four dockings, the lowest brick
        // must be higher.
        float lowestBrick = GameObject.Find("TheGreatWall").transform.Cast<Transform>().Min(b => b.position.y);
        for (int hoop = 1; hoop <= 4; hoop++) TestGame.Run(TestGame.Aim(hoop), "wait 2");
        float cameraY = gm.mainCamera.transform.position.y;
        // The camera sits above the docked ball.
        Assert.True(cameraY > gm.activePlayerManager.transform.position.y);
        Assert.True(GameObject.Find("TheGreatWall").transform.Cast<Transform>().Min(b => b.position.y) > lowestBrick);

        // A miss must not move the camera: it stays within 0.1 of its height after the last
        // docking.
        TestGame.Run(Miss, "wait 1.5");
        Assert.True(Mathf.Abs(cameraY - gm.mainCamera.transform.position.y) < 0.1f);
    }

    [Fact]
    public void AMissEndsTheRoundWithTheGameOverScreen()
    {
        GameManager gm = StartRound();
        TestGame.Run(TestGame.Aim(1), "wait 2");
        // One point, then a miss: play stops, the ball takes the electroshock look, the phone
        // vibrates and the game-over screen shows a score and best of 1.
        TestGame.Run(Miss, "wait 3");
        Assert.False(gm.play);
        Assert.Equal(PlayerStatus.ElectroBuggy, gm.activePlayerManager.playerStatus);
        Assert.Equal("electroshock", gm.costumeManager.charMat.mainTexture.name);
        Assert.True(TestGame.Printed("[vibrate]"));
        string screen = PlayerCommands.ScreenText();
        Assert.Contains("TitleText: SCORE", screen);
        Assert.Contains("ScoreText: 1", screen);
        Assert.Contains("BestScoreText: Best: 1", screen);
        Assert.Contains("NEW RECORD", screen);
        // A score of 1 earns no medal.
        Assert.DoesNotContain("medal", screen);
        Assert.Equal(1, gm.statsManager.HighScore);
        Assert.Equal(1, gm.statsManager.GamesPlayedCount);
        // The final score is also submitted to the all-time global leaderboard through the
        // GooglePlayManager singleton.
        Assert.Equal(1, Plugins.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(AndroidStatsManager.ENDLESS_LEADERBOARD_ID)
            .GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore);
        TestGame.NoErrors();
    }

    [Fact]
    public void OnlyTheHighestMedalShowsAndAnEqualScoreIsNoRecord()
    {
        GameManager gm = StartRound();
        // Setting both best and score to 30 skips playing 30 hoops; the miss then ends a round
        // whose score equals the best.
        gm.statsManager.HighScore = 30;
        gm.Score = 30;
        TestGame.Run(Miss, "wait 3");
        string screen = PlayerCommands.ScreenText();
        // A score of 30 shows silver, and only the highest medal earned is listed, so bronze is
        // absent.
        Assert.Contains("Silver medal", screen);
        Assert.DoesNotContain("Bronze medal", screen);
        // An equal score is no new record, yet the highScore sound still plays and the confetti
        // runs.
        Assert.DoesNotContain("NEW RECORD", screen);
        Assert.True(TestGame.Printed("[sound] highScore"));
        Assert.True(gm.canvasManager.GameOverCanvas.konfetiParticle.isPlaying);
    }

    [Fact]
    public void ReviveDropsAFreshBallIntoTheHoopTheDeadOneWasThrownAt()
    {
        string prefs = TestGame.NewPrefsPath();
        GameManager gm = TestGame.Start(prefs);
        // Two earlier games make this the third, and three dockings give three points, which is
        // enough for the revive button to be enabled.
        gm.statsManager.GamesPlayedCount = 2;
        TestGame.Run("wait 1", "click PlayButton", "wait 2");
        for (int hoop = 1; hoop <= 3; hoop++) TestGame.Run(TestGame.Aim(hoop), "wait 2");
        TestGame.Run(Miss, "wait 3");
        Assert.True(gm.canvasManager.GameOverCanvas.reviveButton.interactable);

        // The revive plays a rewarded video with the sound muted; after three seconds the sound is
        // back on and the round has resumed.
        TestGame.Run("click ReviveButton");
        Assert.True(TestGame.Printed("[ad] rewarded video shown"));
        Assert.True(gm.soundManager.isMute);
        TestGame.Run("wait 3");
        Assert.False(gm.soundManager.isMute);
        Assert.True(gm.play);
        // The fresh ball sits in hoop4, the hoop after hoop3, where the dead ball was docked
        // before the miss.
        Assert.Equal("hoop4", gm.activePlayerManager.transform.parent.name);
        Assert.Equal(PlayerStatus.Docking, gm.activePlayerManager.playerStatus);
        TestGame.NoErrors();
    }

    [Fact]
    public void TheReviveIsOfferedOnlyFromTheThirdGameWithThreePoints()
    {
        GameManager gm = StartRound();
        TestGame.Run(TestGame.Aim(1), "wait 2");
        TestGame.Run(Miss, "wait 3");
        // On a first game with one point, the button is shown but disabled.
        Assert.False(gm.canvasManager.GameOverCanvas.reviveButton.interactable);
        Assert.Contains("[ReviveButton] \"Revive\" (disabled)", PlayerCommands.ScreenText());
    }

    [Fact]
    public void ReplayStartsANewRoundAndBackShowsTheNewBest()
    {
        GameManager gm = StartRound();
        TestGame.Run(TestGame.Aim(1), "wait 2");
        // Replay resets the score to zero and docks the ball in hoop0 again.
        TestGame.Run(Miss, "wait 3", "click ReplayNextButton", "wait 2");
        Assert.True(gm.play);
        Assert.Equal(0, gm.Score);
        Assert.Equal("hoop0", gm.activePlayerManager.transform.parent.name);

        // A second miss followed by Back returns home, where the best of 1 from the first round is
        // shown.
        TestGame.Run(Miss, "wait 3", "click BackButton", "wait 1");
        Assert.Contains("HighScoreText: Best: 1", PlayerCommands.ScreenText());
    }

    [Fact]
    public void ShareSendsTheScoreWithAScreenshot()
    {
        StartRound();
        TestGame.Run(TestGame.Aim(1), "wait 2");
        TestGame.Run(Miss, "wait 3", "click ShareButton");
        // The share line carries the score text with a link and ends with the attached
        // screenshot's size.
        Assert.Contains(HostLog.Lines, l => l.StartsWith("[share] Score: I got 1 points in Round Tower, can you do better? https://") && l.EndsWith("(image 720x1280)"));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeGoHomeOrReplay()
    {
        GameManager gm = StartRound();
        // Both the pause button and the app pause command set timeScale to 0; resume or replay
        // sets it back to 1.
        TestGame.Run("click PauseButton", "wait 0.2");
        Assert.Equal(0, Time.timeScale);
        TestGame.Run("click ResumeButton", "wait 0.2");
        Assert.Equal(1, Time.timeScale);

        TestGame.Run("pause", "wait 0.2");
        Assert.Equal(0, Time.timeScale);
        TestGame.Run("resume", "click ReplayButton", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(gm.play);

        // Going home from pause ends the round and removes the active player.
        TestGame.Run("click PauseButton", "wait 0.2", "click HomeButton", "wait 1");
        Assert.False(gm.play);
        Assert.Contains("== HomeCanvas", PlayerCommands.ScreenText());
        Assert.Null(gm.activePlayerManager);
    }

    [Fact]
    public void TheTapHintShowsWithNoScoreAndHidesOnceItRises()
    {
        GameManager gm = StartRound();
        // The tap hint shows at a score of 0 and hides after the first point.
        Assert.True(gm.canvasManager.InGameCanvas.tapImageTutorial.gameObject.activeSelf);
        TestGame.Run(TestGame.Aim(1), "wait 2");
        Assert.False(gm.canvasManager.InGameCanvas.tapImageTutorial.gameObject.activeSelf);

        // With one game played, the hint after a replay is still hidden at 2.5 seconds and shows
        // one second later.
        gm.statsManager.GamesPlayedCount = 1;
        TestGame.Run("click PauseButton", "wait 0.2", "click ReplayButton", "wait 2.5");
        Assert.False(gm.canvasManager.InGameCanvas.tapImageTutorial.gameObject.activeSelf);
        TestGame.Run("wait 1");
        Assert.True(gm.canvasManager.InGameCanvas.tapImageTutorial.gameObject.activeSelf);
    }
}
