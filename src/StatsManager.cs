/*
 * Saves the games-played count and the high score through dataManager and forwards leaderboard and
 * achievement calls to the Android stats manager. The shown methods do not use the iOS manager,
 * and the medal thresholds are public constants for other code.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour
{
    public IOSStatsManager iosStatsManager;
    public AndroidStatsManager androidStatsManager;

    public const int BRONZE_MEDAL_THRESHOLD = 10;
    public const int SILVER_MEDAL_THRESHOLD = 25;
    public const int GOLD_MEDAL_THRESHOLD = 50;

    public int GamesPlayedCount
    {
        get
        {
            // Reads 0 when nothing has been saved yet. The high score below works the same way.
            int coinCount = GameManager.Current.dataManager.GetInt("gamesPlayedCount", 0);
            return coinCount;
        }
        set { GameManager.Current.dataManager.SetInt("gamesPlayedCount", value, false); }
    }

    public int HighScore
    {
        get
        {
            int coinCount = GameManager.Current.dataManager.GetInt("highScore", 0);
            return coinCount;
        }
        set { GameManager.Current.dataManager.SetInt("highScore", value, false); }
    }

    public void ShowLeaderBoards()
    {
        androidStatsManager.ShowLeaderBoards();
    }

    public void ShowAchievements()
    {
        androidStatsManager.ShowAchievements();
    }

    public void ReportScore(int score, LeaderBoardType type)
    {
        androidStatsManager.ReportScore(score, type);
    }

    public void RefreshLocalAchievements(int score)
    {
        androidStatsManager.RefreshLocalAchievements(score);
    }

}
