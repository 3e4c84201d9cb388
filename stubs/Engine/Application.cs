// Stand-in for Unity's Application, Handheld and Resources (engine stub): quitting, opening pages and vibrating print a line.
namespace UnityEngine
{
    public static class Application
    {
        public static string bundleIdentifier => "com.nornelia.round.tower";

        // Set by Quit; the host ends the app when it sees it.
        public static bool QuitRequested { get; private set; }

        // As Unity does when the app quits, the preferences are saved.
        public static void Quit()
        {
            QuitRequested = true;
            HostLog.Write("[quit]");
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url) => HostLog.Write("[open] " + url);

        public static void ResetForHost() => QuitRequested = false;
    }

    public static class Handheld
    {
        public static void Vibrate() => HostLog.Write("[vibrate]");
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }
}
