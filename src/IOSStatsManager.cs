/*
 * Keeps the local endless high score and completed-level count in step with Game Center
 * leaderboards, and advances achievement progress after each run. When the auth handler fires with
 * success, it requests the endless leaderboard's info. The info handler then marks the leaderboard
 * as connected and reconciles the player's remote score with the local one. Score reports from
 * elsewhere go through ReportScore, which updates the local high score but submits to Game Center
 * only once leaderboardConnected is true. Achievement progress is read back from GameCenterManager
 * and resubmitted with an increment, so each call adds to whatever progress Game Center already
 * holds.
 */
using UnityEngine;
using UnionAssets.FLE;
using SA.Common.Models;

public class IOSStatsManager : MonoBehaviour
{
    public const string ENDLESS_LEADERBOARD_ID = "highscore_rt";
    public const string LEVELS_LEADERBOARD_ID = "-";

    private const string ACHIEVEMENT1_FIRSTBRONZE = "FirstBronze_RT";
    private const string ACHIEVEMENT2_FIRSTSILVER = "FirstSilver_RT";
    private const string ACHIEVEMENT3_FIRSTGOLD = "FirstGold_RT";

    private const string ACHIEVEMENT4_BRONZE5 = "Bronze5_RT";
    private const string ACHIEVEMENT5_SILVER5 = "Silver5_RT";
    private const string ACHIEVEMENT6_GOLD5 = "Gold5_RT";

    private const string ACHIEVEMENT7_BRONZE10 = "Bronze10_RT";
    private const string ACHIEVEMENT8_SILVER10 = "Silver10_RT";
    private const string ACHIEVEMENT9_GOLD10 = "Gold10_RT";

    private const string ACHIEVEMENT10_100POINTS = "1kPoints_RT";
    private const string ACHIEVEMENT11_500POINTS = "5kPoints_RT";
    private const string ACHIEVEMENT12_1KPOINTS = "10kPoints_RT";

    /// <summary>
    /// Set only by OnLeaderboardInfoLoaded on success; until then ReportScore keeps scores local
    /// and submits nothing to Game Center.
    /// </summary>
    bool leaderboardConnected = false;
    bool achievementsConnected = false;

    void Awake()
    {
    }

    void OnAchievementsLoaded(Result result)
    {
        // Unsubscribes itself first, so the handler runs once per subscription whether or not
        // loading succeeded.
        GameCenterManager.OnAchievementsLoaded -= OnAchievementsLoaded;
        if (result.IsSucceeded)
        {
            achievementsConnected = true;
        }
    }

    void OnAuthFinished(Result res)
    {
        // Also a one-shot handler; a failed sign-in leaves both flags false and requests nothing
        // further.
        GameCenterManager.OnAuthFinished -= OnAuthFinished;
        if (res.IsSucceeded)
        {
            // Only the endless board's info is requested here, so this chain reaches SyncScore for
            // that board.
            GameCenterManager.LoadLeaderboardInfo(ENDLESS_LEADERBOARD_ID);
        }
    }

    void OnLeaderboardInfoLoaded(GK_LeaderboardResult result)
    {
        if (result.IsSucceeded)
        {
            leaderboardConnected = true;

            // Reads the player's all-time global entry; LongScore is cast to int before
            // reconciling.
            GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
            SyncScore((int)score.LongScore, result.Leaderboard.Id);
        }
    }

    //Stats
    void SyncScore(int gameCenterScore, string leaderboardID)
    {
        // For the endless board the reconciliation goes both ways: a higher remote score becomes
        // the local high score, a higher local one is reported upward, and equal scores do
        // nothing. Example: remote 40 with local 55 reports 55, while remote 70 with local 55 sets
        // local to 70.
        if (leaderboardID == ENDLESS_LEADERBOARD_ID)
        {
            if (gameCenterScore > GameManager.Current.statsManager.HighScore)
            {
                GameManager.Current.statsManager.HighScore = gameCenterScore;
            }
            else if (GameManager.Current.statsManager.HighScore > gameCenterScore)
            {
                ReportScore(GameManager.Current.statsManager.HighScore, LeaderBoardType.Endless);
            }
        }
        else if (leaderboardID == LEVELS_LEADERBOARD_ID)
        {
            // The levels board is only pushed up, never pulled down: the local completed-level
            // count is reported only when it exceeds the remote value.
            if (GameManager.Current.levelManager.CompletedLevelCount > gameCenterScore)
            {
                ReportScore(GameManager.Current.levelManager.CompletedLevelCount, LeaderBoardType.Levels);
            }
        }
    }

    public void ReportScore(int score, LeaderBoardType type)
    {
        // For the endless board the local high score is raised first, so a new best is kept
        // locally even when the submit below is skipped; SyncScore can push it up later.
        if (type == LeaderBoardType.Endless)
        {
            if (score > GameManager.Current.statsManager.HighScore)
            {
                GameManager.Current.statsManager.HighScore = score;
            }
            if (leaderboardConnected)
            {
                GameCenterManager.ReportScore(score, ENDLESS_LEADERBOARD_ID);
            }
        }
        else if (type == LeaderBoardType.Levels)
        {
            // Level counts are not stored locally here; the caller passes the persisted count.
            if (leaderboardConnected)
            {
                GameCenterManager.ReportScore(score, LEVELS_LEADERBOARD_ID);
            }
        }

    }

    public void ShowLeaderBoards()
    {
        GameCenterManager.ShowLeaderboards();
    }

    public void ShowAchievements()
    {
        GameCenterManager.ShowAchievements();
    }

    /// <summary>
    /// Call once per finished run with that run's score; medal and points achievements are updated
    /// independently of each other.
    /// </summary>
    public void RefreshLocalAchievements(int score)
    {
        RefreshMedalAchievements(score);
        RefreshPointsAchievements(score);
    }

    private void RefreshMedalAchievements(int score)
    {
        // Only the highest tier reached counts, because the branches are else-if: a score of 30
        // advances silver only, not bronze. In each tier the first-medal achievement gets +100
        // (done in one run), the five-medal one +20 and the ten-medal one +10, so five and ten
        // qualifying runs complete them.
        if (score >= 50)
        {
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT3_FIRSTGOLD) < 100)
            {
                // Progress below 100 is read, incremented and resubmitted; at 100 or more the
                // achievement is left alone.
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT3_FIRSTGOLD) + 100f, ACHIEVEMENT3_FIRSTGOLD);
            }
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT6_GOLD5) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT6_GOLD5) + 20f, ACHIEVEMENT6_GOLD5);
            }
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT9_GOLD10) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT9_GOLD10) + 10f, ACHIEVEMENT9_GOLD10);
            }
        }
        else if (score >= 25)
        {
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT2_FIRSTSILVER) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT2_FIRSTSILVER) + 100f, ACHIEVEMENT2_FIRSTSILVER);
            }
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT5_SILVER5) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT5_SILVER5) + 20f, ACHIEVEMENT5_SILVER5);
            }
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT8_SILVER10) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT8_SILVER10) + 10f, ACHIEVEMENT8_SILVER10);
            }
        }
        else if (score >= 10)
        {
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT1_FIRSTBRONZE) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT1_FIRSTBRONZE) + 100f, ACHIEVEMENT1_FIRSTBRONZE);
            }
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT4_BRONZE5) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT4_BRONZE5) + 20f, ACHIEVEMENT4_BRONZE5);
            }
            if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT7_BRONZE10) < 100)
            {
                GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT7_BRONZE10) + 10f, ACHIEVEMENT7_BRONZE10);
            }
        }
    }

    /// <summary>
    /// Each run's score is added as a percentage of the target, score / target * 100. Example: a
    /// run of 250 adds 25 to the 1000-point achievement, 5 to the 5000 one and 2.5 to the 10000
    /// one, and these amounts accumulate across runs.
    /// </summary>
    private void RefreshPointsAchievements(int score)
    {
        if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT10_100POINTS) < 100)
        {
            GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT10_100POINTS) + (((float)score / 1000f) * 100), ACHIEVEMENT10_100POINTS);
        }
        if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT11_500POINTS) < 100)
        {
            GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT11_500POINTS) + (((float)score / 5000f) * 100), ACHIEVEMENT11_500POINTS);
        }
        if (GameCenterManager.GetAchievementProgress(ACHIEVEMENT12_1KPOINTS) < 100)
        {
            GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(ACHIEVEMENT12_1KPOINTS) + (((float)score / 10000f) * 100), ACHIEVEMENT12_1KPOINTS);
        }
    }


}
