// Stand-in for the native plugin's iOS parts (StoreKit PaymentManager and results, IOSNativePopUpManager, GameCenterManager and GK_ types); only the iOS managers call them.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.IOSNative.StoreKit
{
    public enum PurchaseState { Purchased, Failed, Restored, Deferred }

    public class PurchaseResult : Result
    {
        public readonly string ProductIdentifier;
        public readonly PurchaseState State;

        public PurchaseResult(string productIdentifier, PurchaseState state, Error error = null) : base(error)
        {
            ProductIdentifier = productIdentifier;
            State = state;
        }
    }

    public class RestoreResult : Result
    {
        public RestoreResult(Error error = null) : base(error) { }
    }

    public class PaymentManager : Singleton<PaymentManager>
    {
        public static event Action<PurchaseResult> OnTransactionComplete;
        public static event Action<RestoreResult> OnRestoreComplete;

        public readonly List<string> Products = new List<string>();

        // Like the Android store stand-in, nothing is ever paid here.
        public void BuyProduct(string productId)
        {
            PluginsHost.Later(0.5f, () =>
            {
                PurchaseResult result = new PurchaseResult(productId, PurchaseState.Failed, new Error(2, "Payment not made"));
                if (OnTransactionComplete != null) OnTransactionComplete(result);
            });
        }

        public void RestorePurchases()
        {
            PluginsHost.Later(0.5f, () => { if (OnRestoreComplete != null) OnRestoreComplete(new RestoreResult()); });
        }

        internal static void ResetState()
        {
            OnTransactionComplete = null;
            OnRestoreComplete = null;
        }
    }
}

public static class IOSNativePopUpManager
{
    /// <summary>
    /// Writes the title and message to the host log instead of showing a native iOS alert; there is
    /// no button and no callback.
    /// </summary>
    public static void showMessage(string title, string message)
    {
        HostLog.Write("[message] " + title + ": " + message);
    }
}

public enum GK_TimeSpan { ALL_TIME }
public enum GK_CollectionType { GLOBAL }

public class GK_Score
{
    public readonly long LongScore;

    public GK_Score(long score) { LongScore = score; }
}

public class GK_Leaderboard
{
    public readonly string Id;
    internal long Best;

    public GK_Leaderboard(string id) { Id = id; }

    /// <summary>
    /// Both arguments are ignored: the score is the highest one reported in this process, not a
    /// score loaded from Game Center for that span and collection.
    /// </summary>
    public GK_Score GetCurrentPlayerScore(GK_TimeSpan span, GK_CollectionType collection)
    {
        return new GK_Score(Best);
    }
}

public class GK_LeaderboardResult : Result
{
    public readonly GK_Leaderboard Leaderboard;

    public GK_LeaderboardResult(GK_Leaderboard leaderboard) { Leaderboard = leaderboard; }
}

public static class GameCenterManager
{
    // Nothing here signs in or loads achievements, so these never fire.
    public static event Action<Result> OnAuthFinished { add { } remove { } }
    public static event Action<Result> OnAchievementsLoaded { add { } remove { } }
    public static event Action<GK_LeaderboardResult> OnLeaderboardInfoLoaded;

    private static readonly Dictionary<string, GK_Leaderboard> boards = new Dictionary<string, GK_Leaderboard>();
    private static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

    private static GK_Leaderboard Board(string id)
    {
        GK_Leaderboard board;
        if (!boards.TryGetValue(id, out board)) boards[id] = board = new GK_Leaderboard(id);
        return board;
    }

    public static void LoadLeaderboardInfo(string id)
    {
        GK_Leaderboard board = Board(id);
        PluginsHost.Later(0.5f, () => { if (OnLeaderboardInfoLoaded != null) OnLeaderboardInfoLoaded(new GK_LeaderboardResult(board)); });
    }

    /// <summary>
    /// Keeps only the higher score in memory; nothing is sent to Game Center.
    /// </summary>
    public static void ReportScore(long score, string id)
    {
        GK_Leaderboard board = Board(id);
        if (score > board.Best) board.Best = score;
    }

    public static float GetAchievementProgress(string id)
    {
        float value;
        return progress.TryGetValue(id, out value) ? value : 0f;
    }

    public static void SubmitAchievement(float percent, string id)
    {
        progress[id] = percent;
    }

    /// <summary>
    /// Prints each board to the host log instead of opening the Game Center screen.
    /// </summary>
    public static void ShowLeaderboards()
    {
        foreach (GK_Leaderboard board in boards.Values)
            HostLog.Write("[game-center] leaderboard " + board.Id + ": " + board.Best);
    }

    public static void ShowAchievements()
    {
        foreach (KeyValuePair<string, float> a in progress)
            HostLog.Write("[game-center] achievement " + a.Key + ": " + a.Value + "%");
    }

    internal static void ResetState()
    {
        OnLeaderboardInfoLoaded = null;
        boards.Clear();
        progress.Clear();
    }
}
