/*
 * Runs the home menu. Show fills the best-score text, schedules the delayed show and panel fade,
 * starts the title particles and lights the gift button when a gift is ready. ShiningButtons
 * tracks which buttons have their light effect on, and most click handlers clear them through
 * DefaultButtonClickActions. Update runs the click lock timer and shows the more-games button only
 * after a delay. Each click handler returns while buttonLock is positive, then opens another
 * canvas, starts endless play or hands off to the stats, rate or ad managers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

// Top level default canvas script
public class HomeCanvas : BaseCanvas
{
    //Main title panel
    public ParticleSystem titleParticles;
    public FadeControl darkPanelFade; // img_DarkFilter fade handler
    public GameObject buttonWindow; // UIP_Menu parent

    // All buttons in main canvas in unity
    public GameObject playButton;
    public GameObject playButton2;
    public GameObject rateButton;
    public GameObject leaderBoardButton;
    public GameObject achievementsButton;
    public GameObject optionsButton;
    public GameObject shopButton;
    public GameObject giftButton;
    public GameObject noAdsButton;
    public GameObject moreGamesButton;
    public GameObject earnButton;
    public GameObject earnButtonShineParticle;
    /// <summary>
    /// Buttons whose light effect is currently on. ShineButton adds and removes entries, and Start
    /// recreates the list before the first Show.
    /// </summary>
    public List<GameObject> ShiningButtons; // Shining button effect

    public Text highScoreText; // Indicates highscore in endless game
    /// <summary>
    /// Click guard in seconds, decremented each frame in Update. Start sets it to 1.1 when the
    /// more-games popup is scheduled.
    /// </summary>
    public float buttonLock;

    private GraphicRaycaster graphicRaycaster;
    /// <summary>
    /// Seconds since Show. PlayButton_Click sets it to -100, so the more-games button stays hidden
    /// until the next Show resets it.
    /// </summary>
    private float showTime;

    private void Start()
    {
        graphicRaycaster = GetComponent<GraphicRaycaster>();

        //for clean shining buttons
        ShiningButtons = new List<GameObject>();
        // The list must exist before Show, because Show may call ShineButton to add the gift
        // button.
        Show();

        // From the second game start, with ads on and no rate popup shown yet, the more-games
        // popup is queued after 1 s. The 1.1 s lock blocks menu clicks until just after it is due,
        // and the shines are cleared first.
        if (GameManager.Current.GameStartCount >= 2
              && !GameManager.Current.admobManager.adsDisabled
              && !GameManager.Current.rateManager.ratePopupShowned
        )
        {
            buttonLock = 1.1f;
            FadeShiningButtons();
            GameManager.Current.canvasManager.ShowCanvasWhenReady("MoreGamesCanvas", 1f);
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        // The text stays empty while the high score is 0.
        if (GameManager.Current.statsManager.HighScore > 0)
        {
            highScoreText.text = "Best: " + GameManager.Current.statsManager.HighScore.ToString();
        }
        else
        {
            highScoreText.text = string.Empty;
        }

        // The dark panel fades in 0.51 s later through FadePanel, just after ShowWithDelay's 0.5
        // s.
        StartCoroutine("ShowWithDelay", 0.5f);
        StartCoroutine("FadePanel", 0.51f);
        titleParticles.Play();

        // Shining 'Get Free Gift' button if gift is ready
        if (GameManager.Current.canvasManager.GiftCanvas.isGiftReady)
        {
            ShineButton(giftButton, true);
        }

        showTime = 0f;
    }

    public override void Hide()
    {
        earnButtonShineParticle.SetActive(false);
        base.Hide();
    }

    void Update()
    {
        showTime += Time.deltaTime;
        buttonLock -= Time.deltaTime;
        // The more-games button appears only once the menu has been shown for over 2 s, its data
        // has loaded and the raycaster is enabled; otherwise its parent is hidden every frame.
        if (showTime > 2 && GameManager.Current.dataManager.IsMoreGamesDataReady && graphicRaycaster.enabled)
        {
            moreGamesButton.transform.parent.gameObject.SetActive(true);
            moreGamesButton.GetComponent<Button>().enabled = true;
        }
        else
        {
            moreGamesButton.transform.parent.gameObject.SetActive(false);
        }
    }

    #region PRIVATE METHODS

    // Fades all shinning buttons
    private void FadeShiningButtons()
    {
        // Walks backwards because ShineButton removes the entry from the list being iterated; a
        // forward loop would skip elements.
        for (int i = ShiningButtons.Count; i > 0; --i)
        {
            ShineButton(ShiningButtons[i - 1], false);
        }
    }

    // Activate or deactivate shinning button effects
    private void ShineButton(GameObject btn, bool state)
    {
        // Expects a child named PFX_StageLight on the button. Adding the same button twice leaves
        // two entries, and each removal drops one of them.
        btn.transform.FindChild("PFX_StageLight").gameObject.SetActive(state);
        if (state)
        {
            ShiningButtons.Add(btn);
        }
        else
        {
            ShiningButtons.Remove(btn);
        }
    }

    // Fades title panel in seconds delayed
    private IEnumerator FadePanel(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        darkPanelFade.FadeIn(0.5f);
    }

    // Default button click behaviour
    private void DefaultButtonClickActions(bool soundActive = true)
    {
        if (soundActive)
        {
            GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        }
        FadeShiningButtons();
    }

    // Force level Begin when play button clicked
    private IEnumerator ForceStart(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Goes through the normal click path, so it does nothing while buttonLock is positive.
        PlayButton_Click();
    }

    #endregion

    #region PUBLIC METHODS

    // Play button clicked
    public void PlayButton_Click()
    {
        if (buttonLock > 0.0f) return;
        DefaultButtonClickActions();
        showTime = -100.0f;
        Hide();
        titleParticles.Stop();
        titleParticles.Clear();
        // Level 0 selects endless mode, the same value the game-over popup checks.
        GameManager.Current.levelManager.currentLevelID = 0;
        GameManager.Current.StartGame(0.5f);
        darkPanelFade.FadeOut(0.5f);
    }

    // Rate button clicked
    public void RateButton_Click()
    {
        if(buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        // Opens the store rating page for the app before telling the rate manager the button was
        // pressed.
        AndroidNativeUtility.OpenAppRatingPage(string.Format("market://details?id={0}", "com.nornelia.round.tower"));
        GameManager.Current.rateManager.RateButtonPressed();
    
    }

    // Options button clicked
    public void OptionsButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        GameManager.Current.canvasManager.ShowCanvasWhenReady("OptionsCanvas", 0.0f);
    }

    // OBSOLATE
    public void SoundButton_Click()
    {
    }

    // Leaderboard button clicked
    public void LeaderBoardButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        GameManager.Current.statsManager.ShowLeaderBoards();
    }

    // Achivements button clicked
    public void AchievementsButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        GameManager.Current.statsManager.ShowAchievements();
    }

    // NoAds button clicked
    public void NoAdsButton_Click()
    {
        if (buttonLock > 0.0f) return;

        // Plays no click sound. This opens the shop with Init(2, false), while ShopButton_Click
        // uses Init(1, false).
        DefaultButtonClickActions(false);
        GameManager.Current.canvasManager.ShowCanvasWhenReady("ShopCanvas", 0.0f);
        GameManager.Current.canvasManager.ShopCanvas.Init(2, false);
    }

    // Gift button clicked
    public void GiftButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        GameManager.Current.canvasManager.ShowCanvasWhenReady("GiftCanvas", 0.0f);
    }

    // Market button clicked
    public void ShopButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions(false);
        GameManager.Current.canvasManager.ShowCanvasWhenReady("ShopCanvas", 0.0f);
        GameManager.Current.canvasManager.ShopCanvas.Init(1, false);
    }

    // More games button clicked
    public void MoreGamesButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        GameManager.Current.canvasManager.ShowCanvasWhenReady("MoreGamesCanvas", 0.0f);
    }

    // Earn extra lives/Free currency from watching ads
    public void EarnButton_Click()
    {
        if (buttonLock > 0.0f) return;

        DefaultButtonClickActions();
        // The reward is not granted here; the ad manager handles the EarnCurrency type.
        GameManager.Current.admobManager.PlayIncentivizedAd(IncentivizedType.EarnCurrency);

    }
    #endregion


}
