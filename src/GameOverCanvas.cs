/*
 * Drives the end-of-run popup. Show resets the click lock, fades in the dark panel, starts
 * ShowWithDelay and keeps a copy of the score. It then branches on currentLevelID: 0 selects the
 * endless layout and any other ID selects the level layout. Each layout sets the title, score and
 * status texts, the medals, confetti and the replay/next and revive buttons, and may ask the ad
 * manager for an interstitial. The click handlers return early while buttonLock is positive;
 * otherwise they restart a game, play a rewarded ad, share a screenshot or go back to the home
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// Game Over Pop up
public class GameOverCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;
    public ParticleSystem konfetiParticle;
    public GameObject newRecordObject;
    public GameObject medalGoldObject;
    public GameObject medalSilverObject;
    public GameObject medalBronzeObject;
    public Text titleText;
    public Text scoreText;
    public Text bestScoreText;
    public Text currencyText;
    public Button reviveButton;
    public Sprite replayIcon;
    public Sprite nextIcon;
    public Image replayNextButtonImage;

    /// <summary>
    /// Set by Show(bool). Only when it is true does the endless panel count the game and consider
    /// enabling revive, so a showing passed false skips both.
    /// </summary>
    private bool isFirstTour; //we donit want to show first tour time (reword ad) screen to player when they come back
    /// <summary>
    /// Click guard in seconds; every click handler returns early while it is above zero. Show sets
    /// it to 0 and FixedUpdate lowers it each physics step, so a value assigned from outside blocks
    /// clicks for that many seconds.
    /// </summary>
    public float buttonLock;
    public int lastPlayedLevelID = 0;
    public int lastPlayedScore = 0;
    private int lastPlayedLevelScore = 0;
    #region UNITY MONO METHODS

    void Start()
    {
        HideNow ();
    }
		
    /// <summary>
    /// Records the first-tour flag before the shared Show runs, so the endless panel reads the new
    /// value.
    /// </summary>
    public void Show(bool isFirstTour)
    {
        this.isFirstTour = isFirstTour;
        Show();
    }

    public override void Show()
    {
        gameObject.SetActive(true);

        darkPanelFade.FadeIn(0.5f);
        // This overload of StartCoroutine takes the method name as a string, so the coroutine is
        // looked up by name at run time.
        StartCoroutine("ShowWithDelay", 0.1f);
        buttonLock = 0.0f;

        lastPlayedLevelID = 0;
        // The score is truncated to an int. The endless panel checks this copy against 3 for the
        // revive rule and passes it to the local achievements.
        lastPlayedScore = (int)GameManager.Current.Score;
        if (GameManager.Current.levelManager.currentLevelID == 0) //Endless Mode
        {
            ShowEndlessModePanel();
        }
        else
        {
            ShowLevelModePanel();
        }
    }

    void FixedUpdate()
    {
        buttonLock -= Time.fixedDeltaTime;
    }

    #endregion

    #region PRIVATE METHODS

    private void ShowEndlessModePanel()
    {
        titleText.text = "SCORE";
        replayNextButtonImage.transform.parent.gameObject.GetComponent<Button>().interactable = true;
        replayNextButtonImage.sprite = replayIcon;

        medalGoldObject.SetActive(false);
        medalSilverObject.SetActive(false);
        medalBronzeObject.SetActive(false);

        bool isNewRecord = false;
        // This comparison runs before ReportScore below, so the stored high score still holds the
        // previous best; a score equal to it is not a new record.
        if (GameManager.Current.statsManager.HighScore < (int)GameManager.Current.Score)
        {
            newRecordObject.SetActive(true);
            isNewRecord = true;
        }
        else
        {
            newRecordObject.SetActive(false);
        }

        // Thresholds are checked from highest to lowest and only one medal is shown: a score of 60
        // gives gold, 30 silver, 12 bronze and 9 none.
        if (GameManager.Current.Score >= 50)
        {
            medalGoldObject.SetActive(true);
        }
        else if (GameManager.Current.Score >= 25)
        {
            medalSilverObject.SetActive(true);
        }
        else if (GameManager.Current.Score >= 10)
        {
            medalBronzeObject.SetActive(true);
        }

        // Confetti and the sound play for any medal score or for a new record, so a new best of 7
        // still celebrates.
        if (GameManager.Current.Score >= 10 || isNewRecord)
        {
            konfetiParticle.Play();
            GameManager.Current.soundManager.Play_Sound("highScore", 0.25f);
        }

        GameManager.Current.statsManager.ReportScore((int)GameManager.Current.Score, LeaderBoardType.Endless);

        scoreText.text = ((int)GameManager.Current.Score).ToString();
        // The high score is read after the score has been reported to the stats manager.
        bestScoreText.text = "Best: " + GameManager.Current.statsManager.HighScore.ToString();
        bestScoreText.color = Helpers.rgbColor(120, 220, 0);
        bestScoreText.gameObject.GetComponent<Shadow>().effectColor = Helpers.rgbColor(0, 0, 0, 128);
        // The revive button is always visible in endless mode but starts disabled. It is enabled
        // only on a first tour from the third counted game on, with a score of at least 3 and a
        // rewarded ad available, e.g. count 3, score 5 and an ad ready.
        reviveButton.gameObject.SetActive(true);
        reviveButton.interactable = false;
        if(isFirstTour)
        {
            // Counted only on first tours, so the interstitial check below sees the count after
            // this increment.
            GameManager.Current.statsManager.GamesPlayedCount++;
            if (GameManager.Current.statsManager.GamesPlayedCount >= 3 && lastPlayedScore>=3 && GameManager.Current.admobManager.IsIncentivizedAdAvailable() )
            {
                reviveButton.interactable = true;
            }

        }

        if (GameManager.Current.statsManager.GamesPlayedCount >= 2)
        {
            GameManager.Current.admobManager.ShowInterstitialIfItIsTime();
        }
        GameManager.Current.statsManager.RefreshLocalAchievements(lastPlayedScore);
    }

    private void ShowLevelModePanel()
    {
        //if level passed
        if( GameManager.Current.Score == GameManager.Current.levelManager.activeLevel.levelScore)
        {
            titleText.text = "LEVEL";
            replayNextButtonImage.sprite = nextIcon;
            // On the last level there is no next level to go to, so the next button is disabled.
            if (GameManager.Current.levelManager.currentLevelID == GameManager.Current.levelManager.levelCount)
            {
                replayNextButtonImage.transform.parent.gameObject.GetComponent<Button>().interactable = false;
            }
            else
            {
                replayNextButtonImage.transform.parent.gameObject.GetComponent<Button>().interactable = true;
            }
            
            medalGoldObject.SetActive(false);
            medalSilverObject.SetActive(false);
            medalBronzeObject.SetActive(false);
            newRecordObject.SetActive(false);

            konfetiParticle.Play();
            // Shows the level number zero-padded to three digits, e.g. 7 becomes 007.
            scoreText.text = GameManager.Current.levelManager.currentLevelID.ToString("000");
            bestScoreText.text = "Completed";
            bestScoreText.color = Helpers.rgbColor(120, 220, 0);
            bestScoreText.gameObject.GetComponent<Shadow>().effectColor = Helpers.rgbColor(0, 0, 0, 128);
            reviveButton.gameObject.SetActive(false);
        }
        else
        {
            titleText.text = "LEVEL";
            replayNextButtonImage.transform.parent.gameObject.GetComponent<Button>().interactable = true;
            replayNextButtonImage.sprite = replayIcon;

            medalGoldObject.SetActive(false);
            medalSilverObject.SetActive(false);
            medalBronzeObject.SetActive(false);
            newRecordObject.SetActive(false);

            scoreText.text = GameManager.Current.levelManager.currentLevelID.ToString("000");
            bestScoreText.text = "Failed";
            bestScoreText.color = Helpers.rgbColor(181, 44, 44);
            bestScoreText.gameObject.GetComponent<Shadow>().effectColor = Helpers.rgbColor(255, 255, 255, 128);
            reviveButton.gameObject.SetActive(false);
        }

        // Interstitials are considered only from level 2 onward, whether the level was passed or
        // failed.
        if (GameManager.Current.levelManager.currentLevelID >= 2)
        {
            GameManager.Current.admobManager.ShowInterstitialIfItIsTime();
        }
    }

    #endregion

    #region PUBLIC METHODS

    public override void Hide()
    {
		// Fades the dark panel and stops the confetti before the base class hides the canvas.
		darkPanelFade.FadeOut(0.5f);		
        konfetiParticle.Stop();
		base.Hide();
    }

    public void ReplayNextButton_Click()
    {
        if (buttonLock > 0.0f) return;

        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        // Hides the popup first, then asks the game manager to start a game with 0.51. The current
        // level ID is not changed here.
        Hide();
        GameManager.Current.StartGame(0.51f);
    }

    public void ExtraLifeButton_Click()
    {
        if (buttonLock > 0.0f) return;

        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        // Only asks the ad manager for an ExtraLife rewarded ad; this class does not apply the
        // reward.
        GameManager.Current.admobManager.PlayIncentivizedAd(IncentivizedType.ExtraLife);
    }

    public void ShareButton_Click()
    {
        if (buttonLock > 0.0f) return;

        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);

        // The placeholders are used out of order: {0} is the score, {2} the game title and {1} the
        // store link.
        string ShareMessage = string.Format("I got {0} points in {2}, can you do better? {1}", (int)GameManager.Current.Score, "https://play.google.com/store/apps/details?id=com.nornelia.round.tower", "Round Tower");
        StartCoroutine(PostScreenshot(ShareMessage));
    }

    public void BackButton_Click()
    {
        if (buttonLock > 0.0f) return;

        Hide();
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        GameManager.Current.canvasManager.ShowCanvasWhenReady("HomeCanvas", 0.2f);
    }

    /// <summary>
    /// Waits for the end of the frame because ReadPixels copies from the current render target,
    /// which holds the finished frame only at that point. The RGB24 texture is the size of the
    /// screen, is passed to the share intent and is then destroyed.
    /// </summary>
    private IEnumerator PostScreenshot(string text)
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        AndroidSocialGate.StartShareIntent("Score", text, tex, "");
        Destroy(tex);
    }

    #endregion
}
