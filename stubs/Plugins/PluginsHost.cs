// Stand-in host hook for the third-party plugins: resets their static state and schedules their "a moment later" answers.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PluginsHost
{
    private static int generation;
    private static readonly List<Action> resets = new List<Action>();

    public static void Reset()
    {
        generation++;
        foreach (Action reset in resets.ToArray())
            reset();
        GoogleMobileAd.ResetState();
        AndroidInAppPurchaseManager.ResetState();
        GooglePlayConnection.ResetState();
        GooglePlayManager.ResetState();
        AndroidRateUsPopUp.ResetState();
        GameCenterManager.ResetState();
        SA.IOSNative.StoreKit.PaymentManager.ResetState();
        Facebook.Unity.FB.ResetState();
    }

    internal static void OnReset(Action reset)
    {
        resets.Add(reset);
    }

    // Runs the action after the delay (unscaled), unless the plugins were reset in between.
    internal static void Later(float delay, Action action)
    {
        int scheduledIn = generation;
        EngineHost.Schedule(delay, () => { if (scheduledIn == generation) action(); });
    }
}
