// Stand-in for the native plugin's ads part (GoogleMobileAd, its banner and banner sizes): ads load in memory and print when shown.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd
{
    public static event Action<string, int> OnRewarded;
    public static event Action OnRewardedVideoAdClosed;

    public static bool IsInterstitialReady { get; private set; }
    public static bool IsRewardedVideoReady { get; private set; }
    // An interstitial or rewarded video covers the whole screen until it closes (the Player reads this).
    public static bool IsFullScreenAdOpen { get; private set; }

    private static bool interstitialLoading;
    private static bool rewardedLoading;
    private static bool rewardedOpen;
    private static int adsShown;   // numbers each shown ad, so that its timer closes only that ad

    public static void Init() { }

    public static void LoadInterstitialAd()
    {
        if (IsInterstitialReady || interstitialLoading) return;
        interstitialLoading = true;
        PluginsHost.Later(0.5f, () => { interstitialLoading = false; IsInterstitialReady = true; });
    }

    public static void LoadRewardedVideo()
    {
        if (IsRewardedVideoReady || rewardedLoading) return;
        rewardedLoading = true;
        PluginsHost.Later(0.5f, () => { rewardedLoading = false; IsRewardedVideoReady = true; });
    }

    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady) return;
        IsInterstitialReady = false;
        Open("[ad] interstitial shown", false);
    }

    public static void ShowRewardedVideo()
    {
        if (!IsRewardedVideoReady) return;
        IsRewardedVideoReady = false;
        Open("[ad] rewarded video shown", true);
    }

    static void Open(string line, bool rewarded)
    {
        IsFullScreenAdOpen = true;
        rewardedOpen = rewarded;
        int shown = ++adsShown;
        HostLog.Write(line);
        PluginsHost.Later(1f, () => { if (shown == adsShown) CloseFullScreenAd(true); });
    }

    // Closes the open ad: at its end, or before it by the back key (the Player's `key escape`), when a rewarded video gives no reward.
    public static void CloseFullScreenAd(bool watched)
    {
        if (!IsFullScreenAdOpen) return;
        IsFullScreenAdOpen = false;
        HostLog.Write(watched ? "[ad] closed" : "[ad] closed before its end");
        if (!rewardedOpen) return;
        if (watched && OnRewarded != null) OnRewarded("reward", 1);
        if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        return new GoogleMobileAdBanner(anchor, size);
    }

    internal static void ResetState()
    {
        OnRewarded = null;
        OnRewardedVideoAdClosed = null;
        IsInterstitialReady = false;
        IsRewardedVideoReady = false;
        IsFullScreenAdOpen = false;
        interstitialLoading = false;
        rewardedLoading = false;
        rewardedOpen = false;
    }
}

public class GoogleMobileAdBanner
{
    public const int SmartBannerHeight = 100;

    public readonly TextAnchor Anchor;
    public bool IsVisible { get; private set; }

    public GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Anchor = anchor;
    }

    public int width { get { return IsVisible ? Screen.width : 0; } }
    public int height { get { return IsVisible ? SmartBannerHeight : 0; } }

    public void Show()
    {
        if (IsVisible) return;
        IsVisible = true;
        HostLog.Write("[ad] banner shown (" + width + "x" + height + ", " + Anchor + ")");
    }

    public void Hide()
    {
        if (!IsVisible) return;
        IsVisible = false;
        HostLog.Write("[ad] banner hidden");
    }
}
