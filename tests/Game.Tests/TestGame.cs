using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the Player's scene on a fresh prefs file and drives it with the Player's own commands.
/// </summary>
public static class TestGame
{
    static TestGame()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
            Environment.SetEnvironmentVariable("http_proxy", GamesService.Start());
        HostLog.Echo = false;
    }

    public static string NewPrefsPath()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
    }

    /// <summary>Starts the game as the Player does: the scene, then its first frame.</summary>
    public static GameManager Start(string prefsPath = null)
    {
        // Hoops, bricks and gems fall the same way in every run.
        UnityEngine.Random.InitState(7);
        GameManager gm = GameScene.Build(prefsPath ?? NewPrefsPath());
        PlayerCommands.Frame();
        return gm;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) PlayerCommands.Run(command);
    }

    /// <summary>
    /// The drag that throws the ball docked in the hoop before into hoop number target: the same launch the game makes
    /// (power = drag / 20% of the screen height, times 50), arching 3 units above the higher end.
    /// </summary>
    public static string Aim(int target, float missBy = 0, bool offTheWall = false)
    {
        Vector3 from = GameObject.Find("Hoops").transform.Find("hoop" + (target - 1)).position;
        Vector3 to = GameObject.Find("Hoops").transform.Find("hoop" + target).position + new Vector3(missBy, 0.5f, 0);
        // Off the wall on the target's side: the ball turns where its 0.69 reach meets the bricks (x = ±8.46).
        if (offTheWall) to.x = (to.x > 0 ? 1 : -1) * 2 * 8.46f - to.x;
        Vector3 start = from - new Vector3(0, 0.2927f, 0);
        Vector3 v = Vector3.zero;
        for (int i = 0; i < 3; i++)
        {
            float rise = Mathf.Max(0, to.y - start.y) + 3;
            float vy = Mathf.Sqrt(2 * 75 * rise);
            float t = (vy + Mathf.Sqrt(vy * vy - 2 * 75 * (to.y - start.y))) / 75;
            v = new Vector3((to.x - start.x) / t, vy, 0);
            // The ball is pulled back along the aim before it flies, like a cannon being loaded.
            start = from - new Vector3(0, 0.2927f, 0) - v.normalized * 0.7f * (v.magnitude / 50);
        }
        Vector2 drag = new Vector2(v.x, v.y) * (Screen.height * 0.2f / 50);
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag 360 600 {0} {1}", 360 - drag.x, 600 - drag.y);
    }

    public static bool Printed(string line)
    {
        return HostLog.Lines.Contains(line);
    }

    public static int Count(string line)
    {
        return HostLog.Lines.Count(l => l == line);
    }

    public static void NoErrors()
    {
        Assert.Empty(EngineHost.Exceptions);
    }
}
