/*
 * Dialog offering a rewarded ad to unlock a level. It appears at once with the dark panel fully
 * faded in. Closing, or starting the ad with IncentivizedType.UnlockLevel, removes the panel
 * instantly and hides the dialog.
 */
using UnityEngine;

public class UnlockLevelCanvas : BaseCanvas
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

    public void Close_Click()
    {
        darkPanelFade.FadeOutNow();
        Hide();
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }

    public void UnlockButton_Click()
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);    
        GameManager.Current.admobManager.PlayIncentivizedAd(IncentivizedType.UnlockLevel);
        darkPanelFade.FadeOutNow();        
        Hide();
    }
}
