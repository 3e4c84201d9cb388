// Stand-in for the native plugin's Google Play Games services (GooglePlayManager, leaderboards, scores, achievements): the signed-in player's
// boards and achievements, kept in a small file that stands in for the account (read at sign-in, written when they move).
using System;
using System.Collections.Generic;
using System.IO;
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

    /// <summary>
    /// The span and collection are ignored, so every query gives the best score kept here. The real
    /// service keeps separate results for each span and collection.
    /// </summary>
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
    // The steps of the game's achievements as set up in the Play console: a first medal 2 (a medal adds 2), five medals 5,
    // ten medals 10, and the points ones 10000 (a round adds score × 10000 / N); any other is a plain one of one step.
    static readonly Dictionary<string, int> Totals = new Dictionary<string, int>
    {
        { "YOUR_ACHIEVEMENT1_ID", 2 }, { "YOUR_ACHIEVEMENT2_ID", 2 }, { "YOUR_ACHIEVEMENT3_ID", 2 },
        { "YOUR_ACHIEVEMENT4_ID", 5 }, { "YOUR_ACHIEVEMENT5_ID", 5 }, { "YOUR_ACHIEVEMENT6_ID", 5 },
        { "YOUR_ACHIEVEMENT7_ID", 10 }, { "YOUR_ACHIEVEMENT8_ID", 10 }, { "YOUR_ACHIEVEMENT9_ID", 10 },
        { "YOUR_ACHIEVEMENT10_ID", 10000 }, { "YOUR_ACHIEVEMENT11_ID", 10000 }, { "YOUR_ACHIEVEMENT12_ID", 10000 },
    };

    public readonly string Id;
    public int TotalSteps { get { return Totals.TryGetValue(Id, out int total) ? total : 1; } }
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

    // The file that holds the player's boards and achievements (set by the host); null keeps them in memory only.
    public static string FilePath { get; set; }

    /// <summary>
    /// Nothing is fetched here, and both loads always report success half a second later, while the
    /// real service's loads can fail.
    /// </summary>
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

    /// <summary>
    /// Neither this nor IncrementAchievementById checks that GooglePlayConnection has signed in, so
    /// scores and steps count before sign-in. The real Play Games calls need a signed-in player.
    /// </summary>
    public void SubmitScoreById(string id, long score)
    {
        GetLeaderBoard(id).Submit(score);
        Save();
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
        Save();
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
            HostLog.Write("[play-games] achievement " + a.Id + ": " + a.CurrentSteps + "/" + a.TotalSteps
                + (a.State == GPAchievementState.STATE_UNLOCKED ? " unlocked" : ""));
    }

    // At sign-in: what the account holds comes back; a board or achievement keeps the higher of that and what is here.
    internal void Load()
    {
        if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath)) return;
        foreach (string line in File.ReadAllLines(FilePath))
        {
            string[] p = line.Split('\t');
            if (p.Length != 3 || !long.TryParse(p[2], out long value)) continue;
            if (p[0] == "board") GetLeaderBoard(p[1]).Submit(value);
            else if (p[0] == "achievement")
            {
                GPAchievement achievement = GetAchievement(p[1]);
                achievement.Increment((int)value - achievement.CurrentSteps);
            }
        }
    }

    void Save()
    {
        if (string.IsNullOrEmpty(FilePath)) return;
        var lines = new List<string>();
        foreach (GPLeaderBoard board in LeaderBoards) lines.Add("board\t" + board.Id + "\t" + board.BestScore);
        foreach (GPAchievement a in Achievements) lines.Add("achievement\t" + a.Id + "\t" + a.CurrentSteps);
        File.WriteAllLines(FilePath, lines);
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
