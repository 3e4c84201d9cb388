/*
 * Drives level mode through TestGame's scripted commands, then checks both the text from
 * PlayerCommands.ScreenText and the state of GameManager and LevelManager. PlayLevel unlocks
 * levels directly and picks one from the list, PassEndLine moves the ball above the active
 * section's end line for one short run, and Win repeats that until play stops. Each test starts
 * its own game and ends by checking TestGame.NoErrors. On the game over screen, ScoreText shows
 * the level number padded to three digits (level 3 gives "003"), while gm.Score counts the end
 * lines passed.
 */
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

/// <summary>
/// The levels (issue 6): the level list, unlocking by rewarded ad, starting, finishing sections, winning or
/// failing, next and replay. Nothing lifts a level's ball, so sections are passed as GameManager sees it:
/// the ball above the active section's end line while frames run.
/// </summary>
public class LevelTests
{
    static string Screen()
    {
        return PlayerCommands.ScreenText();
    }

    // A new phone with these levels opened (as the unlock reward does), a round of the level chosen from the list.
    static GameManager PlayLevel(int level, params int[] unlocked)
    {
        GameManager gm = TestGame.Start();
        // Unlocks directly, with no unlock screen or ad; level 1 is open from the start, so
        // PlayLevel(1) passes none.
        foreach (int n in unlocked) gm.levelManager.UnlockLevel(n);
        TestGame.Run("wait 1", "click PlayButton2", "click Level" + level, "wait 0.6");
        // Fails here rather than in the caller if the chosen level did not start, for example
        // because it was still locked.
        Assert.True(gm.play);
        return gm;
    }

    static void PassEndLine(GameManager gm)
    {
        PlayerManager ball = gm.activePlayerManager;
        // Zeroing the velocity keeps the ball from falling back below the line before the 0.05
        // second run lets GameManager see it one unit above.
        ball.rb.velocity = Vector3.zero;
        ball.transform.position = new Vector3(0, gm.levelManager.activeLevel.activeSection.EndPositionYRelativeToWorld + 1, 0);
        TestGame.Run("wait 0.05");
    }

    // Passes every end line, then waits for the game over screen.
    static void Win(GameManager gm)
    {
        // The cap of 10 keeps a level that never ends from looping forever; the assert after it
        // then fails. The levels tested here have three sections, well under the cap.
        for (int i = 0; i < 10 && gm.play; i++) PassEndLine(gm);
        Assert.False(gm.play);
        TestGame.Run("wait 1.5");
    }

    static long LevelsBoard()
    {
        // Reads the best score on the levels leaderboard; in PassingEachEndLine it is 1 after one
        // level is completed.
        return Singleton<GooglePlayManager>.Instance.GetLeaderBoard(AndroidStatsManager.LEVELS_LEADERBOARD_ID).BestScore;
    }

    [Fact]
    public void TheLevelListShowsEachLevelLockedOpenOrCompleted()
    {
        GameManager gm = TestGame.Start();
        TestGame.Run("wait 1", "click PlayButton2");
        // On a new phone only level 1 is open; every other level, up to 50, is locked.
        Assert.Contains("[Level1] \"1\" (levelOpen)", Screen());
        Assert.Contains("[Level2] \"2\" (levelLocked)", Screen());
        Assert.Contains("[Level50] \"50\" (levelLocked)", Screen());

        TestGame.Run("click CloseButton");
        Assert.DoesNotContain("== ModesCanvas", Screen());
        // Completing level 1 opens level 2 only; level 3 stays locked.
        gm.levelManager.CompleteLevel(1);
        TestGame.Run("click PlayButton2");
        Assert.Contains("[Level1] \"1\" (levelCompleted)", Screen());
        Assert.Contains("[Level2] \"2\" (levelOpen)", Screen());
        Assert.Contains("[Level3] \"3\" (levelLocked)", Screen());
        TestGame.NoErrors();
    }

    [Fact]
    public void ALockedLevelOffersTheUnlockScreenWhoseRewardedAdUnlocksIt()
    {
        GameManager gm = TestGame.Start();
        TestGame.Run("wait 1", "click PlayButton2", "click Level3");
        // Clicking a locked level records its ID and shows the unlock screen without starting a
        // round.
        Assert.Equal(3, gm.levelManager.levelToUnlockID);
        Assert.Contains("== UnlockLevelCanvas", Screen());
        Assert.False(gm.play);

        TestGame.Run("click CloseButton");
        Assert.DoesNotContain("== UnlockLevelCanvas", Screen());
        Assert.Contains("[Level3] \"3\" (levelLocked)", Screen());

        // The 1.5 second wait lets the rewarded ad finish and pay out before the list is read.
        TestGame.Run("click Level3", "click UnlockButton", "wait 1.5");
        Assert.True(TestGame.Printed("[ad] rewarded video shown"));
        Assert.DoesNotContain("== UnlockLevelCanvas", Screen());
        Assert.Contains("[Level3] \"3\" (levelOpen)", Screen());
        // The ad opens only the chosen level; level 2, below it, stays locked.
        Assert.Contains("[Level2] \"2\" (levelLocked)", Screen());
        TestGame.NoErrors();
    }

    [Fact]
    public void AnOpenLevelStacksItsSectionsAndItsFallingBallFailsIt()
    {
        GameManager gm = PlayLevel(3, 3);
        Level level = gm.levelManager.activeLevel;
        Assert.Equal(3, level.ID);
        // For level 3, levelScore and the section count are both 3.
        Assert.Equal(3, level.levelScore);
        Assert.Equal(3, level.sectionList.Count);
        Assert.Same(level.sectionList[0], level.activeSection);
        // Sections are stacked without gaps: each one's bottom edge (centre y minus half its
        // height) lies on the previous one's end line, and the first starts at y 0. Checked to 3
        // decimal places.
        float top = 0;
        foreach (Section section in level.sectionList)
        {
            Assert.Equal(top, section.transform.position.y - section.sectionHeight / 2, 3);
            top = section.EndPositionYRelativeToWorld;
            // The red channel of the end line's tint is 1 on every section except the last, where
            // it is 0.
            Color line = section.transform.Find("EndLine").GetComponent<LineRenderer>().material.GetColor("_TintColor");
            Assert.Equal(section == level.sectionList.Last() ? 0 : 1, line.r);
        }
        // A section initialised where it stands keeps its end line at its top edge.
        level.sectionList.Last().Init();
        Assert.Equal(top, level.sectionList.Last().EndPositionYRelativeToWorld, 3);
        Enemy enemy = level.sectionList[0].GetComponentInChildren<Enemy>();
        Vector3 start = enemy.transform.position;
        TestGame.Run("wait 0.3");
        // The first section's enemy has moved after 0.3 seconds, so enemies run without any input.
        Assert.NotEqual(start, enemy.transform.position);

        // Nothing lifts the ball, so it falls and the level fails; the screen shows "Failed", a
        // replay icon and the level number 003.
        TestGame.Run("wait 3");
        string screen = Screen();
        Assert.Contains("TitleText: LEVEL", screen);
        Assert.Contains("ScoreText: 003", screen);
        Assert.Contains("BestScoreText: Failed", screen);
        Assert.Contains("[ReplayNextButton] (replayIcon)", screen);
        // A failed level is not marked completed and does not count toward CompletedLevelCount.
        Assert.False(gm.levelManager.GetLevelCompleteStatus(3));
        Assert.Equal(0, gm.levelManager.CompletedLevelCount);
        TestGame.NoErrors();
    }

    [Fact]
    public void PassingEachEndLineScoresAndTheLastWinsTheLevel()
    {
        GameManager gm = PlayLevel(2, 2);
        Level level = gm.levelManager.activeLevel;
        Section second = level.sectionList[1];
        // One end line gives 1 point and moves the active section on to the second one, while play
        // goes on.
        PassEndLine(gm);
        Assert.Equal(1, gm.Score);
        Assert.Same(second, level.activeSection);
        Assert.True(gm.play);

        Win(gm);
        // Passing all three end lines gives a score of 3. The ball turns into a rocket moving
        // upward, and the screen shows the level number 002 rather than the score.
        Assert.Equal(3, gm.Score);
        Assert.Equal(PlayerStatus.Rocket, gm.activePlayerManager.playerStatus);
        Assert.True(gm.activePlayerManager.rb.velocity.y > 0);
        string screen = Screen();
        Assert.Contains("TitleText: LEVEL", screen);
        Assert.Contains("ScoreText: 002", screen);
        Assert.Contains("BestScoreText: Completed", screen);
        Assert.Contains("[ReplayNextButton] (nextIcon)", screen);
        Assert.DoesNotContain("(nextIcon) (disabled)", screen);
        Assert.True(gm.levelManager.GetLevelCompleteStatus(2));
        // GetLevelLockStatus is true for an opened level: winning level 2 opens level 3 here,
        // while in AWonLevelChosenAgain winning only level 1 leaves it false.
        Assert.True(gm.levelManager.GetLevelLockStatus(3));
        Assert.Equal(1, gm.levelManager.CompletedLevelCount);
        Assert.Equal(1, LevelsBoard());
        TestGame.NoErrors();
    }

    [Fact]
    public void NextStartsTheFollowingLevelAndReplayTheSameOne()
    {
        GameManager gm = PlayLevel(1);
        Win(gm);
        // Level 2 was never unlocked by hand; winning level 1 opened it, and Next starts it with
        // the score reset to 0.
        TestGame.Run("click ReplayNextButton", "wait 0.6");
        Assert.True(gm.play);
        Assert.Equal(2, gm.levelManager.activeLevel.ID);
        Assert.Equal(0, gm.Score);

        // The level fails again, so the same button now replays level 2 with all three sections
        // rebuilt.
        TestGame.Run("wait 3");
        Assert.Contains("BestScoreText: Failed", Screen());
        TestGame.Run("click ReplayNextButton", "wait 0.6");
        Assert.True(gm.play);
        Assert.Equal(2, gm.levelManager.activeLevel.ID);
        Assert.Equal(3, gm.levelManager.activeLevel.sectionList.Count);
        TestGame.NoErrors();
    }

    [Fact]
    public void AWonLevelChosenAgainFromTheListReplaysItAndCountsOnce()
    {
        GameManager gm = PlayLevel(1);
        Win(gm);
        TestGame.Run("click BackButton", "wait 1", "click PlayButton2", "click Level1", "wait 0.6");
        Assert.Equal(1, gm.levelManager.activeLevel.ID);

        Win(gm);
        Assert.Contains("BestScoreText: Completed", Screen());
        // Winning a completed level again does not raise CompletedLevelCount, plays the highScore
        // sound only on the first win, and opens nothing further.
        Assert.Equal(1, gm.levelManager.CompletedLevelCount);
        Assert.Equal(1, TestGame.Count("[sound] highScore"));
        Assert.False(gm.levelManager.GetLevelLockStatus(3));
        TestGame.NoErrors();
    }

    [Fact]
    public void HomePlayAfterAWonLevelStartsEndless()
    {
        GameManager gm = PlayLevel(1);
        Win(gm);
        TestGame.Run("click BackButton", "wait 1", "click PlayButton", "wait 1");
        Assert.True(gm.play);
        // Endless mode runs as level ID 0, with hoops and no Section objects left over from the
        // level.
        Assert.Equal(0, gm.levelManager.activeLevel.ID);
        Assert.NotNull(GameObject.Find("Hoops").transform.Find("hoop1"));
        Assert.Empty(Object.FindObjectsOfType<Section>());
        TestGame.NoErrors();
    }

    [Fact]
    public void ALevelBuiltInSeveralPartsNeedsEverySectionToBeCompleted()
    {
        // Level 4 adds its three sections in three calls, one from each.
        GameManager gm = PlayLevel(4, 4);
        Assert.Equal(3, gm.levelManager.activeLevel.levelScore);
        // After two of its three end lines the round still runs, so the section added in a
        // separate call counts too.
        PassEndLine(gm);
        PassEndLine(gm);
        Assert.True(gm.play);
        Win(gm);
        Assert.Equal(3, gm.Score);
        Assert.Contains("BestScoreText: Completed", Screen());
        TestGame.NoErrors();
    }

    [Fact]
    public void TheLastLevelsNextButtonIsDisabled()
    {
        GameManager gm = PlayLevel(50, 50);
        Win(gm);
        string screen = Screen();
        Assert.Contains("ScoreText: 050", screen);
        Assert.Contains("BestScoreText: Completed", screen);
        // Level 50 is the last one, so the Next button is shown disabled.
        Assert.Contains("[ReplayNextButton] (nextIcon) (disabled)", screen);
        TestGame.NoErrors();
    }
}
