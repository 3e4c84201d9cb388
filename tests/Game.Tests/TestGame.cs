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
        GameManager gm = GameScene.Build(prefsPath ?? NewPrefsPath());
        PlayerCommands.Frame();
        return gm;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) PlayerCommands.Run(command);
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
