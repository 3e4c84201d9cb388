/*
 * Decides when to show the rating popup by comparing the game start count with a saved target, and
 * moves that target when the popup closes. The target defaults to 3. Remind adds 3, decline adds 6
 * and any other result sets it to 999999.
 */
using UnityEngine;

public class RateManager : MonoBehaviour
{
    public int NextRatePopupTarget
    {
        // Stored through dataManager under one key, and reads nextTryInterval (3) when nothing has
        // been saved yet.
        get { return GameManager.Current.dataManager.GetInt("NextRatePopupTarget", nextTryInterval); }
        set { GameManager.Current.dataManager.SetInt("NextRatePopupTarget", value, false);  }
    }

    public bool ratePopupShowned;
    private string header = "Like " + "Round Tower" + "?";
    private string text = "Please rate to support future updates!";
    private int nextTryInterval = 3;

    public void TryOpeningRatePopup()
    {

        // With the default target, the popup first appears when GameStartCount reaches 3.
        if (GameManager.Current.GameStartCount >= NextRatePopupTarget)
        {
            AndroidRateUsPopUp popUp = AndroidRateUsPopUp.Create(header, text, "market://details?id=" + "com.nornelia.round.tower");
            ratePopupShowned = true;
            // This subscription binds the AndroidDialogResult overload. The IOSDialogResult
            // overload maps its results the same way.
            popUp.ActionComplete += onRatePopUpClose;
        }
    }

    private void onRatePopUpClose(IOSDialogResult result)
    {
        switch (result)
        {
            case IOSDialogResult.REMIND_PRESSED:
                Debug.Log("Remind button pressed");
                RemindButtonPressed();
                break;
            case IOSDialogResult.DECLINE_PRESSED:
                Debug.Log("Decline button pressed");
                DeclinedButtonPressed();
                break;
            // Any result other than remind or decline, rating included, is treated as rated.
            default:
                Debug.Log("Rate button pressed");
                RateButtonPressed();
                break;
        }

    }

    private void onRatePopUpClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.REMIND_PRESSED:
                Debug.Log("Remind button pressed");
                RemindButtonPressed();
                break;
            case AndroidDialogResult.DECLINE_PRESSED:
                Debug.Log("Decline button pressed");
                DeclinedButtonPressed();
                break;
            default:
                Debug.Log("Rate button pressed");
                RateButtonPressed();
                break;
        }

    }

    public void RateButtonPressed()
    {
        // Pushes the target out of reach, so the popup stops appearing.
        NextRatePopupTarget = 999999;
    }

    private void RemindButtonPressed()
    {

        // Example: a target of 3 becomes 6, so the popup comes back three game starts later.
        NextRatePopupTarget += nextTryInterval;
    }

    private void DeclinedButtonPressed()
    {
        NextRatePopupTarget += (nextTryInterval * 2);
    }
}
