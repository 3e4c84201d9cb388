/*
 * Drives the in-game HUD. While GameManager.Current.play is set, Update adds up the time since the
 * last Show, copies the score and gem count into text, and shows the tap tutorial while the score
 * stays at zero past a delay. Show resets that timer and restores the score and pause controls
 * before the base canvas logic runs. Pausing, by button or when the app goes to the background,
 * goes through PauseButton_Click, which opens the pause canvas and toggles the game's pause state.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameCanvas : BaseCanvas
{
    public Text scoreText;
    public Text tutorialText;

    public Button pauseButton;
    public Button tutorialOKButton;

    public Tutorial tapImageTutorial;
    public Tutorial2 moveImageTutorial;

    public Sprite blueButtonSprite;
    public Sprite greenButtonSprite;
    public Sprite redButtonSprite;

    public Slider healthSlider;
    public Slider powerUpHealthSlider;
    public Slider powerUpSpeedSlider;
    public Slider powerUpNuclearSlider;

    public RectTransform blueStickCounter;
    public RectTransform gemCounter;
    public RectTransform purpleStickCounter;
    public RectTransform yellowStickCounter;

    private Text blueStickCountText;
    private Text gemCountText;
    private Text purpleStickCountText;
    private Text yellowStickCountText;

    private RectTransform speedSliderRectTransform;

    private bool highScoreMode = false;

    private bool wrongAnswerGiven;

    /// <summary>
    /// Seconds counted in Update while playing. Show resets it to 0. A pause sets it to -10, so
    /// after a resume the zero-score tutorial waits 13 seconds, or 11 in a first game, instead of 3
    /// or 1.
    /// </summary>
    private float lifeTime = 0;

    public string state = "prenormal";
    
    private void Start()
    {
        tapImageTutorial.gameObject.SetActive(false);
        moveImageTutorial.gameObject.SetActive(false);
        HideNow();
        speedSliderRectTransform = powerUpSpeedSlider.GetComponent<RectTransform>();
        // Each counter needs a child named "Text". Find returns null otherwise, and the
        // GetComponent call would then throw.
        blueStickCountText = blueStickCounter.transform.Find("Text").GetComponent<Text>();
        gemCountText = gemCounter.transform.Find("Text").GetComponent<Text>();
        purpleStickCountText = purpleStickCounter.transform.Find("Text").GetComponent<Text>();
        yellowStickCountText = yellowStickCounter.transform.Find("Text").GetComponent<Text>();
    }

    private void Update()
    {
        if (GameManager.Current.play)
        {
            lifeTime += Time.deltaTime;
            scoreText.text = "" + GameManager.Current.Score;

            // First game: with score 0, the hint shows once lifeTime passes 1 (e.g. 1.2). Later
            // games wait until it passes 3. Any nonzero score hides it again on the next frame.
            if ((GameManager.Current.Score == 0 && lifeTime > 3) || (GameManager.Current.Score == 0 && lifeTime > 1 && GameManager.Current.statsManager.GamesPlayedCount == 0))
                tapImageTutorial.gameObject.SetActive(true);
            else
                tapImageTutorial.gameObject.SetActive(false);

            gemCountText.text = "x" + GameManager.Current.gemManager.GemCount;
        }
        else
        {
            tapImageTutorial.gameObject.SetActive(false);
            moveImageTutorial.gameObject.SetActive(false);
        }
    }
	
	public override void Show()
	{
        lifeTime = 0;
        scoreText.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(true);
        tapImageTutorial.gameObject.SetActive(false);
        tutorialText.gameObject.SetActive(false);
        tutorialOKButton.gameObject.SetActive(false);
		base.Show();
	}

    /// <summary>
    /// Only positive counts take a slot. The counter sits at x = 50 + 90 * slot and the shared slot
    /// index goes up by ref, so the third visible counter lands at x 230. A zero count leaves that
    /// counter as it was and uses no slot.
    /// </summary>
    private void UpdateStickCounter(ref int totalStickColor, int stickCount, RectTransform counter, Text countText)
    {
        if (stickCount > 0)
        {
            counter.gameObject.SetActive(true);
            counter.anchoredPosition = new Vector3(50 + totalStickColor * 90, -80, 0);
            countText.text = "x" + stickCount;
            totalStickColor++;
        }
    }    

    public void TutorialOKButton_Click()
    {
        tapImageTutorial.gameObject.SetActive(false);
        GameManager.Current.Replay();
        Hide();
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }

	public void PauseButton_Click()
	{
        if (GameManager.Current.play)
        {
            lifeTime = -10;
            GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
            GameManager.Current.canvasManager.ShowCanvasWhenReady("PauseCanvas", 0);
            GameManager.Current.PauseToggle();
        }
	}

    /// <summary>
    /// Runs only when the app is pausing and time runs at normal speed. PauseButton_Click adds its
    /// own check that a game is in play.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && Time.timeScale == 1)        
            PauseButton_Click();
    }
}
