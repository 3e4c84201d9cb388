// Stand-in for the Unity player on a phone: starts the games service stand-in (the device's http_proxy points
// at it unless one is given), builds the scene, then runs frames on the commands typed on standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
            Environment.SetEnvironmentVariable("http_proxy", GamesService.Start());

        GameScene.Build(Path.Combine(Environment.CurrentDirectory, "player.prefs"));
        // The first second, as a phone shows the app starting, before it takes touches.
        PlayerCommands.Wait(1);
        HostLog.Write("[player] ready: wait S, tap X Y, drag X0 Y0 X1 Y1, click NAME, key escape, pause, resume, answer rate|remind|decline, screen, quit");

        string line;
        while ((line = Console.ReadLine()) != null && PlayerCommands.Run(line))
        {
        }
        // Unity saves the prefs when the app quits.
        PlayerPrefs.Save();
        HostLog.Write("[player] prefs saved, bye");
        return 0;
    }
}
