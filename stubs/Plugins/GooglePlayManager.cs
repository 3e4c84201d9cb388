// Stand-in for the native plugin's Google Play Games services (GooglePlayManager, leaderboards, scores, achievements): boards and achievements kept in memory.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL }
public enum GPAchievementState { STATE_HIDDEN, STATE_REVEALED, STATE_UNLOCKED }

public class GooglePlayResult
{
    public readonly bool IsSucceeded;
    public readonly string Message;

    public GooglePlayResult(bool succeeded, string message)
    {
        IsSucceeded = succeeded;
        Message = message;
    }
}

public class GPScore
{
    public readonly long LongScore;

    public GPScore(long score) { LongScore = score; }
}

public class GPLeaderBoard
{
    public readonly string Id;
    public long BestScore { get; private set; }

    public GPLeaderBoard(string id) { Id = id; }

    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
    {
        return new GPScore(BestScore);
    }

    internal void Submit(long score)
    {
        if (score > BestScore) BestScore = score;
    }
}

public class GPAchievement
{
    public const int TotalSteps = 100;

    public readonly string Id;
    public int CurrentSteps { get; private set; }

    public GPAchievement(string id) { Id = id; }

    public GPAchievementState State
    {
        get { return CurrentSteps >= TotalSteps ? GPAchievementState.STATE_UNLOCKED : GPAchievementState.STATE_REVEALED; }
    }

    internal void Increment(int steps)
    {
        CurrentSteps = Math.Min(TotalSteps, CurrentSteps + Math.Max(0, steps));
    }
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

    public readonly List<GPAchievement> Achievements = new List<GPAchievement>();
    public readonly List<GPLeaderBoard> LeaderBoards = new List<GPLeaderBoard>();

    public void LoadAchievements()
    {
        PluginsHost.Later(0.5f, () => Fire(ActionAchievementsLoaded));
    }

    public void LoadLeaderBoards()
    {
        PluginsHost.Later(0.5f, () => Fire(ActionLeaderboardsLoaded));
    }

    public GPLeaderBoard GetLeaderBoard(string id)
    {
        GPLeaderBoard board = LeaderBoards.Find(b => b.Id == id);
        if (board == null)
        {
            board = new GPLeaderBoard(id);
            LeaderBoards.Add(board);
        }
        return board;
    }

    public void SubmitScoreById(string id, long score)
    {
        GetLeaderBoard(id).Submit(score);
    }

    public GPAchievement GetAchievement(string id)
    {
        GPAchievement achievement = Achievements.Find(a => a.Id == id);
        if (achievement == null)
        {
            achievement = new GPAchievement(id);
            Achievements.Add(achievement);
        }
        return achievement;
    }

    public void IncrementAchievementById(string id, int steps)
    {
        GPAchievement achievement = GetAchievement(id);
        bool wasUnlocked = achievement.State == GPAchievementState.STATE_UNLOCKED;
        achievement.Increment(steps);
        if (!wasUnlocked && achievement.State == GPAchievementState.STATE_UNLOCKED)
            HostLog.Write("[play-games] achievement unlocked: " + id);
    }

    public void ShowLeaderBoardsUI()
    {
        HostLog.Write("[play-games] leaderboards (" + LeaderBoards.Count + ")");
        foreach (GPLeaderBoard board in LeaderBoards)
            HostLog.Write("[play-games] leaderboard " + board.Id + ": " + board.BestScore);
    }

    public void ShowAchievementsUI()
    {
        HostLog.Write("[play-games] achievements (" + Achievements.Count + ")");
        foreach (GPAchievement a in Achievements)
            HostLog.Write("[play-games] achievement " + a.Id + ": " + a.CurrentSteps + "/" + GPAchievement.TotalSteps
                + (a.State == GPAchievementState.STATE_UNLOCKED ? " unlocked" : ""));
    }

    private static void Fire(Action<GooglePlayResult> action)
    {
        if (action != null) action(new GooglePlayResult(true, "Loaded"));
    }

    internal static void ResetState()
    {
        ActionAchievementsLoaded = null;
        ActionLeaderboardsLoaded = null;
    }
}
