/*
 * Checks that a fresh game, one second after starting, shows the home screen with Play and Shop
 * buttons, nothing still appearing, and no engine exceptions.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsOnTheHomeScreenWithItsButtons()
    {
        TestGame.Start();
        TestGame.Run("wait 1");
        string screen = PlayerCommands.ScreenText();
        Assert.Contains("== HomeCanvas", screen);
        Assert.Contains("[PlayButton] \"Play\"", screen);
        Assert.Contains("[ShopButton] \"Shop\"", screen);
        Assert.DoesNotContain("(appearing)", screen);
        TestGame.NoErrors();
    }
}
