/*
 * Runs the app's ads and Facebook app activation. Start activates the Facebook SDK, initializes
 * the ad library and shows a bottom banner, then polls every three seconds to keep a rewarded
 * video and an interstitial loaded. PlayIncentivizedAd shows a rewarded video, and its reward
 * callback pays out the chosen IncentivizedType; ShowInterstitialIfItIsTime shows at most one
 * interstitial per minute. The persisted adsDisabled flag stops banners and interstitials but is
 * not checked on the rewarded-video path. Each physics step copies the banner's size into public
 * fields, and CameraResizer reads them.
 */
using UnityEngine;
using System;
using System.Collections;
using Facebook.Unity;

public class AdmobManager : MonoBehaviour 
{
	#region Admob constants

	public const TextAnchor BannerPosition = TextAnchor.LowerCenter;

	#endregion

	public bool adsDisabled
	{
		set
		{
			GameManager.Current.dataManager.SetBool("adsDisabled", value, true);
		}
		get
		{
			return GameManager.Current.dataManager.GetBool("adsDisabled", false);
		}
	}

	private GoogleMobileAdBanner banner;

    public GameObject testCubePrefab;

    /// <summary>
    /// Set only when PlayIncentivizedAd muted the sound; whichever of GiveReward or
    /// HandleOnRewardedClosed runs first clears it and unmutes, so the toggle happens once.
    /// </summary>
    public bool isForcedMute;

    public float bannerHeight;
    public float bannerWidth;

	private DateTime lastInterstitialShowTime = DateTime.MinValue;
    private TimeSpan interstitialInterval = TimeSpan.FromSeconds(60);

    private IncentivizedType activeIncentivizedType;

    private bool isBannerActivated;
    private bool isRewardedPlaying = false;

    /// <summary>
    /// Activation needs an initialized SDK, so when the SDK is not ready the call waits for the
    /// Init callback.
    /// </summary>
    private void FBActivate()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            //Handle FB.Init
            FB.Init(() => {
                FB.ActivateApp();
            });
        }
    }

	private void Start()
	{
        FBActivate();

		GoogleMobileAd.Init();

        GoogleMobileAd.OnRewarded += HandleOnRewarded;
        GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedClosed;
        ShowBanner();

        // The first poll runs after half a second and then every three seconds, so an ad that was
        // shown or never loaded is requested again on the next poll.
        InvokeRepeating("AdRequestHandler", .5f, 3f);
	}

	private void AdRequestHandler()
	{
		RequestRewarded();
		RequestInterstitial();
	}

    private void HandleOnRewardedHack()
    {

        isRewardedPlaying = false;
        GiveReward();

		RequestRewarded();
    }

    private void HandleOnRewarded(string type, int amount)
    {
        
        isRewardedPlaying = false;
        GiveReward();

        RequestRewarded();
    }

    // Runs whenever a rewarded video closes, also before its end: the sound comes back and a new video is asked for.
    private void HandleOnRewardedClosed()
    {
        isRewardedPlaying = false;

        if (isForcedMute)
        {
            isForcedMute = false;

            GameManager.Current.soundManager.ToggleMute();
        }

        RequestRewarded();
    }

	private void RequestRewarded()
	{
		// Loads only when no video is playing and none is already ready, so the repeated polls do
		// not stack loads.
		if (!isRewardedPlaying && !IsIncentivizedAdAvailable())
		{
			GoogleMobileAd.LoadRewardedVideo();
		}
	}

    private void GiveReward()
    {
		// The reward counts as an ad view, so the next interstitial is pushed a full minute away.
		lastInterstitialShowTime = DateTime.UtcNow;

        if (isForcedMute)
        {
            isForcedMute = false;

            GameManager.Current.soundManager.ToggleMute();
        }

        // A type other than these three grants nothing but still plays the "buy" sound.
        if (activeIncentivizedType.Equals(IncentivizedType.ExtraLife))
        {
            GameManager.Current.Revive();
        }
        else if (activeIncentivizedType.Equals(IncentivizedType.EarnCurrency))
        {
            GameManager.Current.gemManager.GemCount += 100;
        }
        else if (activeIncentivizedType.Equals(IncentivizedType.UnlockLevel))
        {
            GameManager.Current.levelManager.UnlockLevel(GameManager.Current.levelManager.levelToUnlockID);
            GameManager.Current.canvasManager.ModesCanvas.PrepareLevels();
        }

        GameManager.Current.soundManager.PlaySoundWithDelay(0.5f, "buy", 0.25f);
    }

	private void RequestInterstitial()
	{
		if (adsDisabled || GoogleMobileAd.IsInterstitialReady) 
			return;
		
		GoogleMobileAd.LoadInterstitialAd();
	}

    private void FixedUpdate()
    {
		if (!adsDisabled && banner != null)
        {
			bannerHeight = banner.height;
			bannerWidth = banner.width;
        }
    }

	private IEnumerator ShowDelayedAd(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		GoogleMobileAd.ShowInterstitialAd();
	}

    public void ShowInterstitialIfItIsTime()
    {
		Debug.Log(adsDisabled);
		if(adsDisabled) 
			return;

		// The first call only moves the timestamp off MinValue and shows nothing; the new value is
		// still long past, so the next call can show one. Example: last shown at t=0 s; a call at
		// t=45 s is inside the 60 s interval, and one at t=65 s with an ad ready shows it.
		if (lastInterstitialShowTime == DateTime.MinValue)
			lastInterstitialShowTime += TimeSpan.FromDays(31);
		else if (lastInterstitialShowTime + interstitialInterval < DateTime.UtcNow 
                && GoogleMobileAd.IsInterstitialReady)
        {
            GameManager.Current.canvasManager.GameOverCanvas.buttonLock = 2;
        
            // The time is stamped when the ad is scheduled, so repeat calls during the 0.5 to 0.65
            // second delay find the interval unexpired.
            lastInterstitialShowTime = DateTime.UtcNow;
			StartCoroutine("ShowDelayedAd", UnityEngine.Random.Range(0.5f, 0.65f));
        }
    }

    public bool IsIncentivizedAdAvailable()
    {
        return GoogleMobileAd.IsRewardedVideoReady;
    }

    public void PlayIncentivizedAd(IncentivizedType type)
    {

        if (IsIncentivizedAdAvailable())
        {
            // Mutes only if sound was on, so a player's own mute stays in place after the video.
            if (!GameManager.Current.soundManager.isMute)
            {
                isForcedMute = true;
                GameManager.Current.soundManager.ToggleMute();
            }

            activeIncentivizedType = type;
            isRewardedPlaying = true;

            GoogleMobileAd.ShowRewardedVideo();
        }
    }

	public void ShowBanner()
	{
		if (adsDisabled) return;

        // A banner is created only while no height has been measured; once FixedUpdate stores a
        // nonzero height, later calls such as the one on resume keep the existing banner.
        if (bannerHeight == 0)
        {
            if (banner != null)
            {
                banner.Hide();
            }

            banner = GoogleMobileAd.CreateAdBanner(BannerPosition, GADBannerSize.SMART_BANNER); 

            if (banner != null)
            {
                banner.Show();
            }
        }
	}

	public void DestroyBanner()
	{
        // Only hides the banner; the reference and the measured size remain set.
        if (banner != null)
        {
            banner.Hide();
        }
	}

    #region Activity Lifecycle

    private void OnApplicationPause(bool pauseStatus) 
    {
       if (pauseStatus)
       {
       }
       else
       {
           ShowBanner();
       }
    }

    #endregion
}
