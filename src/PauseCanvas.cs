/*
 * Pause overlay that appears at once with the dark panel fully faded in, offering resume, home and
 * replay. Each action first calls PauseToggle to leave the pause that
 * InGameCanvas.PauseButton_Click entered. Home then cancels the game and Replay restarts it, and
 * every action removes the panel instantly and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;

	private void Start()
	{
        HideNow();
	}
    
	public override void Show()
	{
		gameObject.SetActive(true);
        darkPanelFade.FadeNow();
		base.Show();
	}

	public void Resume_Click()
	{
		GameManager.Current.PauseToggle();
        darkPanelFade.FadeOutNow();
		Hide();
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }
    
    public void Home_Click()
    {
        GameManager.Current.PauseToggle();
        GameManager.Current.GameCancel();
        darkPanelFade.FadeOutNow();
        Hide();
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }
    
    public void RePlay_Click()
    {
        GameManager.Current.PauseToggle();
        GameManager.Current.Replay();
        darkPanelFade.FadeOutNow();
        Hide();
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }
}
