/*
 * Connects to Google Play Games on Awake and then loads achievements and leaderboards. Once the
 * leaderboards load, the endless high score is reconciled both ways: a higher server score
 * replaces the local one, and a higher local score is submitted. ReportScore keeps the local high
 * score and submits it when connected. RefreshLocalAchievements turns a run's score into
 * increments for the medal and points achievements. Score submissions and achievement increments
 * are skipped while disconnected.
 */
using UnityEngine;
using SA.Common.Pattern;

public class AndroidStatsManager : MonoBehaviour 
{	
	public const string ENDLESS_LEADERBOARD_ID = "YOUR_ENDLESS_LEADERBOARD_ID";
    public const string LEVELS_LEADERBOARD_ID = "-";

    private const string ACHIEVEMENT1_FIRSTBRONZE = "YOUR_ACHIEVEMENT1_ID";
    private const string ACHIEVEMENT2_FIRSTSILVER = "YOUR_ACHIEVEMENT2_ID";
    private const string ACHIEVEMENT3_FIRSTGOLD = "YOUR_ACHIEVEMENT3_ID";
	private const string ACHIEVEMENT4_BRONZE5 = "YOUR_ACHIEVEMENT4_ID";
	private const string ACHIEVEMENT5_SILVER5 = "YOUR_ACHIEVEMENT5_ID";
	private const string ACHIEVEMENT6_GOLD5 = "YOUR_ACHIEVEMENT6_ID";
	private const string ACHIEVEMENT7_BRONZE10 = "YOUR_ACHIEVEMENT7_ID";
	private const string ACHIEVEMENT8_SILVER10 = "YOUR_ACHIEVEMENT8_ID";
	private const string ACHIEVEMENT9_GOLD10 = "YOUR_ACHIEVEMENT9_ID";
	private const string ACHIEVEMENT10_100POINTS = "YOUR_ACHIEVEMENT10_ID";
	private const string ACHIEVEMENT11_500POINTS = "YOUR_ACHIEVEMENT11_ID";
	private const string ACHIEVEMENT12_1KPOINTS = "YOUR_ACHIEVEMENT12_ID";
    
    void Awake() 
	{
		// The handlers are attached before Connect so the connection result has a listener when it
		// fires.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		

        Singleton<GooglePlayConnection>.Instance.Connect();		
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) 
	{
		if(result.IsSuccess) 
		{			
			// Achievements and leaderboards load only after a successful connection; a failure is
			// only logged.
			Singleton<GooglePlayManager>.Instance.LoadAchievements();
			Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
		} 
		else 
		{
			Debug.Log("Connection failed with code: " +  result.code.ToString());
		}
	}

	void OnAchievementsLoaded(GooglePlayResult result) 
	{

		// Detaches itself, so only the first achievements load is handled.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		
		if(result.IsSucceeded) 
		{
			Debug.Log("Total Achievements:" +  Singleton<GooglePlayManager>.Instance.Achievements.Count.ToString());
		} 
		else 
		{
			Debug.Log("Achievements Loaded error: " +  result.Message);
		}
	}	

	/// <summary>
	/// Stays subscribed, so every leaderboard load syncs the endless score again.
	/// </summary>
	void OnLeaderBoardsLoaded(GooglePlayResult result) 
	{
		if(result.IsSucceeded) 
		{
			GPLeaderBoard leaderBoard = Singleton<GooglePlayManager>.Instance.GetLeaderBoard(AndroidStatsManager.ENDLESS_LEADERBOARD_ID);

			if (leaderBoard != null)
			{
				// Reads the player's all-time global score; the long is narrowed to int for
				// SyncScore.
				long gPlayScore = leaderBoard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore; 

				SyncScore((int)gPlayScore, AndroidStatsManager.ENDLESS_LEADERBOARD_ID);
			}
		}
	}

	private void SyncScore(int gPlayScore, string leaderboardID)
	{
		// Example: a server score of 120 with a local 90 sets HighScore to 120; a server 80 with a
		// local 90 submits 90; equal scores do nothing.
		if (leaderboardID == AndroidStatsManager.ENDLESS_LEADERBOARD_ID)
		{
			if (gPlayScore > (GameManager.Current.statsManager.HighScore))
			{
				GameManager.Current.statsManager.HighScore = gPlayScore;
			}
			else if (GameManager.Current.statsManager.HighScore > gPlayScore)
			{
				// Passing the local best lets ReportScore submit it; its local comparison changes
				// nothing here.
				ReportScore(GameManager.Current.statsManager.HighScore, LeaderBoardType.Endless);
			}
		}
        else if (leaderboardID == AndroidStatsManager.LEVELS_LEADERBOARD_ID)
        {
			// The levels board only receives a higher completed-level count, and this branch never
			// lowers local progress.
			if (GameManager.Current.levelManager.CompletedLevelCount > gPlayScore)
			{
				ReportScore(GameManager.Current.levelManager.CompletedLevelCount, LeaderBoardType.Levels);
			}
		}   
	}

	public void ReportScore(int score, LeaderBoardType type) 
	{		
        if (type == LeaderBoardType.Endless)
        {
			// The local high score rises even while offline; the submit below needs a live
			// connection.
			if (score > (GameManager.Current.statsManager.HighScore))
			{
				GameManager.Current.statsManager.HighScore = score;
			}

			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
			{
				Singleton<GooglePlayManager>.Instance.SubmitScoreById(AndroidStatsManager.ENDLESS_LEADERBOARD_ID, score);
			}
        }
        else if (type == LeaderBoardType.Levels)
        {
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
		    {
			    Singleton<GooglePlayManager>.Instance.SubmitScoreById(AndroidStatsManager.LEVELS_LEADERBOARD_ID, score);
		    }
        }
	}

	public void ShowLeaderBoards() 
	{
		Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();		
	}

	public void ShowAchievements() 
	{
		Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}

	public void RefreshLocalAchievements(int score)
	{
		// While disconnected the call does nothing.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
		{
			RefreshMedalAchievements(score);
			RefreshPointsAchievements(score);
		}
	}

	private void RefreshMedalAchievements(int score)
	{
		// Only the highest tier reached counts: a score of 30 increments the silver achievements
		// and none of the bronze ones. First-medal achievements get 2 steps and the 5- and
		// 10-medal ones get 1 step; achievements already unlocked are skipped. Below 10 no medal
		// achievement changes.
		if(score >= 50)
		{
			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT3_FIRSTGOLD).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT3_FIRSTGOLD, 2);
			}

			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT6_GOLD5).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT6_GOLD5, 1);
			}

			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT9_GOLD10).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT9_GOLD10, 1);
			}
		}
		else if(score >= 25)
		{
			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT2_FIRSTSILVER).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT2_FIRSTSILVER, 2);
			}

			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT5_SILVER5).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT5_SILVER5, 1);
			}

			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT8_SILVER10).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT8_SILVER10, 1);
			}
		}
		else if(score >= 10)
		{
			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT1_FIRSTBRONZE).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT1_FIRSTBRONZE, 2);
			}

			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT4_BRONZE5).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT4_BRONZE5, 1);
			}

			if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT7_BRONZE10).State != GPAchievementState.STATE_UNLOCKED)
			{
				Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT7_BRONZE10, 1);
			}
		}
	}

	private void RefreshPointsAchievements(int score)
	{
		// Each increment is the score times 10000 over the target: a score of 7 adds 70 steps
		// here, 140 to the 500-point one and 700 to the 100-point one. The float result is
		// truncated to int.
		if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT12_1KPOINTS).State != GPAchievementState.STATE_UNLOCKED)
		{
			Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT12_1KPOINTS, (int)((score * 10000f) / 1000f));
		}

		if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT11_500POINTS).State != GPAchievementState.STATE_UNLOCKED)
		{
			Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT11_500POINTS, (int)((score * 10000f) / 500f));
		}

		if (Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT10_100POINTS).State != GPAchievementState.STATE_UNLOCKED)
		{
			Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT10_100POINTS, (int)((score * 10000f) / 100f));
		}
	}
}
