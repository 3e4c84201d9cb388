// Stand-in for the native plugin's rate-us dialog (AndroidRateUsPopUp, AndroidDialogResult, IOSDialogResult): it prints and waits for the user's answer.
using System;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND_PRESSED, DECLINE_PRESSED }
public enum IOSDialogResult { RATED, REMIND_PRESSED, DECLINE_PRESSED }

public class AndroidRateUsPopUp
{
    public static AndroidRateUsPopUp Current { get; private set; }

    public event Action<AndroidDialogResult> ActionComplete;

    public readonly string Url;

    private AndroidRateUsPopUp(string url)
    {
        Url = url;
    }

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        AndroidRateUsPopUp popUp = new AndroidRateUsPopUp(url);
        Current = popUp;
        HostLog.Write("[rate] " + title + " — " + message);
        return popUp;
    }

    // What the user's tap on one of the dialog's buttons does.
    public void Answer(AndroidDialogResult result)
    {
        if (Current == this) Current = null;
        if (result == AndroidDialogResult.RATED)
            HostLog.Write("[open] " + Url);
        if (ActionComplete != null) ActionComplete(result);
    }

    internal static void ResetState()
    {
        Current = null;
    }
}
