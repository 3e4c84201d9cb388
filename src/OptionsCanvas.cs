/*
 * Settings panel with paired on/off buttons for sound, music and vibration. In each pair, the
 * green button marks the current state. UpdateModeButtons recomputes this from the sound manager
 * and GameManager after a click. Show clears isForceShow. ForceShow sets it afterwards, and then
 * OK_Click starts HomeCanvas's ForceStart coroutine instead of playing the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;
    
    public Button soundsOffButton;
    public Button soundsOnButton;
    public Button musicOffButton;
    public Button musicOnButton;
    public Button vibrateOffButton;
    public Button vibrateOnButton;
    public Sprite blueButtonSprite;
    public Sprite greenButtonSprite;
    public Button restoreButton;
    public Button okButton;

    private bool isForceShow = false;

	private void Start()
	{
		HideNow();
	}

	public override void Show()
	{
        gameObject.SetActive(true);
        darkPanelFade.FadeIn(0.5f);
		base.Show();
        isForceShow = false;
        UpdateModeButtons();
	}

    public void ForceShow()
    {
        Show();
        // Must follow Show, because Show clears this flag.
        isForceShow = true;
    }

    private void UpdateModeButtons()
    {
        // Muted means the "off" button is green and the "on" button blue; the music and vibrate
        // pairs follow the same scheme.
        soundsOffButton.image.sprite = GameManager.Current.soundManager.isMute ? greenButtonSprite : blueButtonSprite;
        soundsOnButton.image.sprite = !GameManager.Current.soundManager.isMute ? greenButtonSprite : blueButtonSprite;
        musicOffButton.image.sprite = !GameManager.Current.soundManager.isMusic ? greenButtonSprite : blueButtonSprite;
        musicOnButton.image.sprite = GameManager.Current.soundManager.isMusic ? greenButtonSprite : blueButtonSprite;
        vibrateOffButton.image.sprite = !GameManager.Current.IsVibrate ? greenButtonSprite : blueButtonSprite;
        vibrateOnButton.image.sprite = GameManager.Current.IsVibrate ? greenButtonSprite : blueButtonSprite;
    }

    public void Sound_Click(bool openSounds)
    {
        // throttle if already changed its state
        if ((openSounds && GameManager.Current.soundManager.isMute) || (!openSounds && !GameManager.Current.soundManager.isMute))
        {
            GameManager.Current.soundManager.ToggleMute();
            UpdateModeButtons();            
            GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);        
        }
    }

    public void Vibrate_Click(bool isVibrate)
    {
        // Vibration is set directly rather than toggled, and only on a real change.
        if (isVibrate != GameManager.Current.IsVibrate)
        {
            GameManager.Current.IsVibrate = isVibrate;
            UpdateModeButtons();
            GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        }
    }

    public void Music_Click(bool openMusic)
    {        
        // Toggles only on a mismatch, but the buttons are refreshed either way.
        if ((openMusic && !GameManager.Current.soundManager.isMusic) || (!openMusic && GameManager.Current.soundManager.isMusic))
            GameManager.Current.soundManager.ToggleMusic();
        UpdateModeButtons();         
    }

	public void OK_Click()
	{
        darkPanelFade.FadeOut(0.5f);
        Hide();
        if (isForceShow)
            GameManager.Current.canvasManager.HomeCanvas.StartCoroutine("ForceStart", 0);
        else
            GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }
}
