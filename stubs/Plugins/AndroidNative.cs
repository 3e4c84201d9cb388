// Stand-in for the native plugin's Android utilities (AndroidToast, AndroidMessage, AndroidSocialGate, AndroidNativeUtility): each prints what the user would see.
using UnityEngine;

public static class AndroidToast
{
    /// <summary>
    /// The duration argument is ignored here, whereas an Android toast stays for its short or long
    /// length.
    /// </summary>
    public static void ShowToastNotification(string text, int duration)
    {
        HostLog.Write("[toast] " + text);
    }
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        HostLog.Write("[message] " + title + ": " + message);
        return new AndroidMessage();
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string subject, string text, Texture2D image, string packageNamePattern)
    {
        string attachment = image != null ? " (image " + image.width + "x" + image.height + ")" : "";
        HostLog.Write("[share] " + subject + ": " + text + attachment);
    }
}

public static class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url)
    {
        HostLog.Write("[open] " + url);
    }
}
