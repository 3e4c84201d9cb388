/*
 * Exercises the menus and services from end to end. Each test starts a game, sometimes on a prefs
 * file seeded by Phone, then sends player commands through TestGame.Run and checks the screen
 * text, the lines printed to HostLog and manager state. Restart quits with two back key presses
 * and starts again on the same prefs file, so saved values must be read back from it. LoseARound
 * plays one round until the game over canvas appears. The store and Google Play plugins are
 * steered directly where a test needs a paid purchase or a score already on the board.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menus and services around the round (issue 5): options, shop, earn gems, gift, More Games, rate,
/// leaderboards, ads and the back key, driven through the Player's commands.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Compared with the printed log line exactly, including the dash and the punctuation.
    /// </summary>
    const string RatePopup = "[rate] Like Round Tower? — Please rate to support future updates!";

    static string Screen()
    {
        return PlayerCommands.ScreenText();
    }

    // A phone whose prefs already hold these keys and values, written as the game's DataManager writes them.
    static string Phone(params object[] entries)
    {
        string path = TestGame.NewPrefsPath();
        // Points PlayerPrefs at a new file and clears it, so the phone holds exactly the given
        // entries.
        PlayerPrefs.FilePath = path;
        PlayerPrefs.DeleteAll();
        // Entries alternate key and value, so their count must be even. Phone("GemCount", 1000)
        // stores one int pair.
        for (int i = 0; i < entries.Length; i += 2)
        {
            // Ints are stored as PlayerPrefs ints. Everything else, such as a DateTime, is stored
            // as invariant-culture text, so the result does not depend on the test machine's
            // culture.
            if (entries[i + 1] is int number) PlayerPrefs.SetInt((string)entries[i], number);
            else PlayerPrefs.SetString((string)entries[i], Convert.ToString(entries[i + 1], CultureInfo.InvariantCulture));
        }
        // Writes the file; the returned path is then handed to TestGame.Start.
        PlayerPrefs.Save();
        return path;
    }

    // Back key twice: the game quits (and saves), then the app is started again on the same phone.
    static GameManager Restart(string prefs)
    {
        // The second press comes within the two second window, so the game quits.
        // Printed("[quit]") confirms it before the new start.
        TestGame.Run("key escape", "key escape");
        Assert.True(TestGame.Printed("[quit]"));
        return TestGame.Start(prefs);
    }

    // Plays one round from the home screen (or the game over screen), misses the first throw and waits for the game over screen.
    static void LoseARound(string button = "PlayButton")
    {
        // The two second wait comes before the throw. Aim with missBy -12 then misses the first
        // hoop.
        TestGame.Run("click " + button, "wait 2");
        TestGame.Run(TestGame.Aim(1, missBy: -12));
        // Polls for up to 50 × 0.1 = 5 seconds, then waits a little longer. The assert fails if
        // the game over canvas never appears.
        for (int i = 0; i < 50 && !Screen().Contains("== GameOverCanvas"); i++) TestGame.Run("wait 0.1");
        TestGame.Run("wait 0.2");
        Assert.Contains("== GameOverCanvas", Screen());
    }

    [Fact]
    public void OptionsSwitchSoundMusicAndVibrationShowTheirStateAndAreKeptAcrossARestart()
    {
        string prefs = TestGame.NewPrefsPath();
        TestGame.Start(prefs);
        TestGame.Run("wait 1", "click OptionsButton", "wait 0.6", "click SoundsOffButton", "click MusicOffButton", "click VibrateOffButton");
        Assert.True(TestGame.Printed("[music] off"));
        string screen = Screen();
        // A chosen "Off" button is drawn green and its "On" partner blue.
        Assert.Contains("[SoundsOffButton] \"Sound Off\" (greenButton)", screen);
        Assert.Contains("[SoundsOnButton] \"Sound On\" (blueButton)", screen);
        Assert.Contains("[MusicOffButton] \"Music Off\" (greenButton)", screen);
        Assert.Contains("[VibrateOffButton] \"Vibrate Off\" (greenButton)", screen);
        TestGame.Run("click OKButton", "wait 1");

        // Muted and still: a round that ends in a shock makes no sound and does not vibrate.
        int sounds = HostLog.Lines.Count(l => l.StartsWith("[sound]"));
        LoseARound();
        Assert.Equal(sounds, HostLog.Lines.Count(l => l.StartsWith("[sound]")));
        Assert.False(TestGame.Printed("[vibrate]"));

        Restart(prefs);
        TestGame.Run("wait 1.5", "click CloseButton", "wait 1", "click OptionsButton", "wait 0.6");
        // After the restart "[music] on" is not printed, so music stays off from the saved
        // setting.
        Assert.False(TestGame.Printed("[music] on"));
        screen = Screen();
        Assert.Contains("[SoundsOffButton] \"Sound Off\" (greenButton)", screen);
        Assert.Contains("[MusicOffButton] \"Music Off\" (greenButton)", screen);
        Assert.Contains("[VibrateOffButton] \"Vibrate Off\" (greenButton)", screen);
        TestGame.Run("click SoundsOnButton", "click MusicOnButton");
        Assert.True(TestGame.Printed("[sound] butonClick"));
        Assert.True(TestGame.Printed("[music] on"));
        TestGame.NoErrors();
    }

    [Fact]
    public void ACostumeIsBoughtForGemsWornAtOnceAndTheNextBallAndWallsWearIt()
    {
        // Starts with 1000 gems. Costume 2 and then costume 13, priced 500, are bought, leaving 0
        // gems.
        GameManager gm = TestGame.Start(Phone("GemCount", 1000));
        TestGame.Run("wait 1", "click ShopButton", "wait 0.6");
        Assert.Contains("[CharWindow13/CharButton] \"500\"", Screen());
        Assert.Contains("[CharWindow13/ItemBackground] \"Cow\" (covered)", Screen());
        TestGame.Run("click CharWindow2/CharButton", "click CharWindow13/CharButton");
        string screen = Screen();
        Assert.Contains("score: 0  gems: 0", screen);
        // A bought costume loses its price button and its "covered" tag. The carriage returns are
        // stripped so the line must end right after "Cow".
        Assert.DoesNotContain("CharWindow13/CharButton", screen);
        Assert.Contains("[CharWindow13/ItemBackground] \"Cow\"\n", screen.Replace("\r", ""));
        // The worn costume's background is green (172, 221, 49); one owned but not worn is blue
        // (0, 190, 255).
        Assert.Equal(Helpers.rgbColor(172, 221, 49), ItemBackground(gm, 13));
        Assert.Equal(Helpers.rgbColor(0, 190, 255), ItemBackground(gm, 2));

        TestGame.Run("click CloseButton", "wait 1", "click PlayButton", "wait 2");
        Costume ball = gm.activePlayerManager.GetComponent<Costume>();
        Assert.Equal("cow", gm.costumeManager.charMat.mainTexture.name);
        Assert.True(ball.cowEars.activeSelf && ball.cowHorn.activeSelf);

        // An owned one is worn from its window; the next round's ball and walls take it.
        TestGame.Run("click PauseButton", "wait 0.1", "click HomeButton", "wait 1", "click ShopButton", "wait 0.6", "click CharWindow2/ItemBackground");
        Assert.Equal(Helpers.rgbColor(172, 221, 49), ItemBackground(gm, 2));
        TestGame.Run("click CloseButton", "wait 1", "click PlayButton", "wait 2");
        ball = gm.activePlayerManager.GetComponent<Costume>();
        // The next round's ball takes the football texture, loses the cow parts, and its walls use
        // the Arabesque texture.
        Assert.Equal("football", gm.costumeManager.charMat.mainTexture.name);
        Assert.False(ball.cowEars.activeSelf);
        Assert.Equal("Arabesque", gm.wallMaterial.mainTexture.name);
        TestGame.NoErrors();
    }

    static Color ItemBackground(GameManager gm, int costume)
    {
        return gm.canvasManager.ShopCanvas.transform.Find("UIP_Window/CharsPanel/Panel/CharWindow" + costume + "/ItemBackground").GetComponent<Image>().color;
    }

    [Fact]
    public void PacksShowStorePricesFailUnpaidAndWhenPaidTurnAdsOffAndUnlockEverything()
    {
        GameManager gm = TestGame.Start();
        TestGame.Run("wait 0.6", "click NoAdsButton", "wait 0.1");
        // Prices read "-" until the store's product details arrive about a second later.
        Assert.Contains("[PackWindow1/BuyButton] \"-\"", Screen());
        TestGame.Run("wait 1");
        Assert.Contains("[PackWindow1/BuyButton] \"0.99 USD\"", Screen());
        Assert.Contains("[PackWindow2/BuyButton] \"2.99 USD\"", Screen());

        TestGame.Run("click PackWindow1/BuyButton", "wait 1");
        // Without payment the purchase fails with a popup message; the pack stays on offer and ads
        // stay on.
        Assert.True(TestGame.Printed("[message] Product Purchase Failed: 1 User canceled / payment not made"));
        Assert.Contains("[PackWindow1/BuyButton]", Screen());
        Assert.False(gm.admobManager.adsDisabled);

        // Lets only the next purchase through; the one after must be allowed again.
        AndroidInAppPurchaseManager.Instance.MakeNextPurchasePay();
        TestGame.Run("click PackWindow1/BuyButton", "wait 1");
        // Pack 1 hides the banner and leaves the shop, but opens no levels, so it only turns off
        // ads.
        Assert.True(TestGame.Printed("[ad] banner hidden"));
        Assert.DoesNotContain("[PackWindow1/BuyButton]", Screen());
        Assert.Contains("[PackWindow2/BuyButton]", Screen());
        Assert.Contains("[Level2] \"2\" (levelLocked)", LevelsScreen());

        AndroidInAppPurchaseManager.Instance.MakeNextPurchasePay();
        // Pack 2 removes every remaining buy button and costume price, and opens all 50 levels.
        TestGame.Run("click NoAdsButton", "wait 0.6", "click PackWindow2/BuyButton", "wait 1");
        Assert.DoesNotContain("BuyButton", Screen());
        TestGame.Run("click CharsButton");
        Assert.DoesNotContain("CharButton", Screen());
        TestGame.Run("click CloseButton", "wait 1");
        string levels = LevelsScreen();
        Assert.Contains("[Level50] \"50\" (levelOpen)", levels);
        Assert.DoesNotContain("levelLocked", levels);
        TestGame.NoErrors();
    }

    /// <summary>
    /// Closes the current window, opens the level list, captures its text and closes it again, so
    /// the test goes on from the home screen.
    /// </summary>
    static string LevelsScreen()
    {
        TestGame.Run("click CloseButton", "wait 1", "click PlayButton2", "wait 0.6");
        string screen = Screen();
        TestGame.Run("click CloseButton", "wait 1");
        return screen;
    }

    [Fact]
    public void TheEarnButtonsPlayARewardedAdThatGivesAHundredGems()
    {
        TestGame.Start();
        TestGame.Run("wait 1.5", "click EarnButton", "wait 2");
        Assert.True(TestGame.Printed("[ad] rewarded video shown"));
        // The rewarded ad from the home screen's Earn button gives 100 gems. The shop's own Earn
        // button then gives another 100, shown there as 200.
        Assert.Contains("gems: 100", Screen());
        TestGame.Run("click ShopButton", "wait 0.6");
        Assert.Contains("[EarnButton] \"Earn\"", Screen());
        TestGame.Run("click EarnButton", "wait 2");
        Assert.Equal(2, TestGame.Count("[ad] rewarded video shown"));
        Assert.Contains("Text: 200", Screen());
        TestGame.NoErrors();
    }

    [Fact]
    public void ARewardedAdClosedBeforeItsEndGivesNothingBringsTheSoundBackAndLoadsAgain()
    {
        GameManager gm = TestGame.Start();
        TestGame.Run("wait 1.5", "click EarnButton", "wait 0.2");
        // Sound is muted while the ad plays. Closing the ad early with the back key restores sound
        // and gives no gems, and the next ad plays in full and pays.
        Assert.True(gm.soundManager.isMute);
        TestGame.Run("key escape", "wait 2");
        Assert.False(gm.soundManager.isMute);
        Assert.Contains("gems: 0", Screen());
        TestGame.Run("click EarnButton", "wait 2");
        Assert.Contains("gems: 100", Screen());
    }

    [Fact]
    public void AReadyGiftShinesOpensOnATapGivesTwoHundredGemsAndThenCountsDown()
    {
        // The last gift was an hour ago, longer than the five minute interval, so a gift is ready
        // at start and its button shines.
        GameManager gm = TestGame.Start(Phone("lastGivenGiftDate", DateTime.UtcNow.AddHours(-1)));
        TestGame.Run("wait 1");
        Assert.True(gm.canvasManager.HomeCanvas.giftButton.transform.Find("PFX_StageLight").gameObject.activeSelf);
        TestGame.Run("click GiftButton", "wait 0.6");
        Assert.Contains("OpenText: Tap to open", Screen());
        Assert.Contains("Gift10: 200 gems", Screen());
        // The first tap opens the box and starts the countdown to the next gift (00:04 or 00:05).
        // The gems arrive only with the second tap, which closes the screen.
        TestGame.Run("tap 360 640", "wait 1.2");
        Assert.Matches("NextGiftTimeText: Next Gift: 00:0[45]:[0-5][0-9]", Screen());
        Assert.Contains("gems: 0", Screen());
        TestGame.Run("tap 360 640", "wait 1");
        Assert.DoesNotContain("== GiftCanvas", Screen());
        Assert.Contains("gems: 200", Screen());

        // Until the next interval (5 minutes) passes, the box stays shut.
        TestGame.Run("click GiftButton", "wait 0.6");
        Assert.Matches("NextGiftTimeText: Next Gift: 00:0[45]:[0-5][0-9]", Screen());
        Assert.DoesNotContain("OpenText", Screen());
        TestGame.Run("tap 360 640", "wait 1");
        Assert.Contains("gems: 200", Screen());
        TestGame.NoErrors();
    }

    [Fact]
    public void MoreGamesAreFetchedOnceListedInTwoColumnsOpenTheirStoreAndPopUpFromTheSecondStart()
    {
        string prefs = TestGame.NewPrefsPath();
        GameManager gm = TestGame.Start(prefs);
        // With no stored refresh date, the list is requested as soon as the game starts.
        Assert.True(TestGame.Printed("[log] server request for moregames"));
        TestGame.Run("wait 1.5");
        // The button appears only after the list has loaded.
        Assert.DoesNotContain("MoreGamesButton", Screen());
        TestGame.Run("wait 0.6", "click MoreGamesButton", "wait 0.6");
        string screen = Screen();
        Assert.Contains("[GameItem(Clone)] \"Pebble Hop\"", screen);
        Assert.Contains("[GameItem(Clone)] \"Tide Stack\"", screen);
        // Icons downloaded in place of the default one; neither this app nor a game with no store link.
        Assert.DoesNotContain("(defaultIcon)", screen);
        Assert.DoesNotContain("\"Round Tower\"", screen);
        Assert.DoesNotContain("Lantern Rush", screen);
        var places = gm.canvasManager.MoreGamesCanvas.contentPanel.transform.Cast<Transform>()
            .Select(t => t.GetComponent<RectTransform>().anchoredPosition).ToList();
        // Items fill two columns at x -80 and 80, with rows 175 apart, so the third game sits at
        // (-80, -175).
        Assert.Equal(new[] { new Vector2(-80, 0), new Vector2(80, 0), new Vector2(-80, -175) }, places);
        TestGame.Run("click Sky Knots");
        Assert.True(TestGame.Printed("[open] market://details?id=com.example.skyknots"));

        Restart(prefs);
        // The first start printed this request, so this check depends on the restarted game's log
        // alone. The cached list is used instead, and its window opens by itself.
        Assert.False(TestGame.Printed("[log] server request for moregames"));
        TestGame.Run("wait 1.2");
        Assert.Contains("[GameItem(Clone)] \"Sky Knots\"", Screen());
        TestGame.NoErrors();
    }

    [Fact]
    public void TheRatePopupComesAtTheThirdStartAndItsAnswersOrTheRateButtonPutItOff()
    {
        string prefs = TestGame.NewPrefsPath();
        TestGame.Start(prefs);
        // Starts on which the popup shows, from the first: 3, then remind (3 later), decline (6 later), rate (never).
        var shown = new System.Collections.Generic.List<int>();
        string[] answers = { "remind", "decline", "rate" };
        for (int start = 1; start <= 16; start++)
        {
            if (start > 1) Restart(prefs);
            if (!TestGame.Printed(RatePopup)) continue;
            TestGame.Run("wait 1.5");
            // On a start that shows the popup, the More Games window does not also open.
            Assert.False(TestGame.Printed("[screen] MoreGamesCanvas shown"));
            TestGame.Run("answer " + answers[shown.Count]);
            shown.Add(start);
        }
        Assert.Equal(new[] { 3, 6, 12 }, shown);

        prefs = TestGame.NewPrefsPath();
        TestGame.Start(prefs);
        // Rating from the home screen opens the store page. Two restarts then reach start 3, where
        // the popup would otherwise have shown.
        TestGame.Run("wait 1", "click RateButton");
        Assert.True(TestGame.Printed("[open] market://details?id=com.nornelia.round.tower"));
        Restart(prefs);
        Restart(prefs);
        Assert.False(TestGame.Printed(RatePopup));
        TestGame.NoErrors();
    }

    [Fact]
    public void LeaderboardsAndAchievementsShowWhatGooglePlayHoldsAndTheBestScoreIsSyncedAtSignIn()
    {
        // The board holds less than the phone's best: the best is sent to it.
        GameManager gm = TestGame.Start(Phone("highScore", 40));
        TestGame.Run("wait 1.5", "click LeaderBoardButton", "click AchievementsButton");
        // After sign-in the board holds the phone's best of 40.
        Assert.True(TestGame.Printed("[play-games] leaderboard YOUR_ENDLESS_LEADERBOARD_ID: 40"));
        Assert.True(TestGame.Printed("[play-games] achievements (0)"));

        // The player's account already holds 75 from another phone: the phone's best rises to it.
        gm = TestGame.Start(Phone("highScore", 40));
        // Submitted before the 1.5 second wait, so the sign-in sync finds 75 on the board and
        // raises the phone's high score to it.
        Singleton<GooglePlayManager>.Instance.SubmitScoreById(AndroidStatsManager.ENDLESS_LEADERBOARD_ID, 75);
        TestGame.Run("wait 1.5");
        Assert.Equal(75, gm.statsManager.HighScore);

        // A 1-point round moves each points achievement by its share of 10000 and unlocks none.
        TestGame.Run("click PlayButton", "wait 2");
        TestGame.Run(TestGame.Aim(1), "wait 2");
        TestGame.Run("drag 360 600 360 450", "wait 3", "click BackButton", "wait 1", "click AchievementsButton");
        Assert.True(TestGame.Printed("[play-games] achievements (3)"));
        // One point moves this achievement 100 of 10000 steps.
        Assert.True(TestGame.Printed("[play-games] achievement YOUR_ACHIEVEMENT10_ID: 100/10000"));
        Assert.False(TestGame.Printed("[play-games] achievement unlocked: YOUR_ACHIEVEMENT10_ID"));

        // A bronze medal round (10 points) unlocks the first bronze one, which takes two steps.
        TestGame.Run("click PlayButton", "wait 2");
        // Each of the first ten hoops is aimed at in turn, which gives 10 points.
        for (int hoop = 1; hoop <= 10; hoop++) TestGame.Run(TestGame.Aim(hoop), "wait 2");
        Assert.Equal(10, gm.Score);
        TestGame.Run("drag 360 600 360 450", "wait 3");
        Assert.True(TestGame.Printed("[play-games] achievement unlocked: YOUR_ACHIEVEMENT1_ID"));
        TestGame.NoErrors();
    }

    [Fact]
    public void TheBannerShrinksTheViewAndInterstitialsShowOnGameOverAtMostEveryMinute()
    {
        GameManager gm = TestGame.Start();
        // The banner is 720 by 100 pixels at the bottom.
        Assert.True(TestGame.Printed("[ad] banner shown (720x100, LowerCenter)"));
        TestGame.Run("wait 2");
        // The camera's view starts above the banner at y 100. Its height of 1180 is the 1280 pixel
        // screen minus the banner's 100.
        Assert.Equal(new Rect(0, 100, 720, 1180), gm.mainCamera.pixelRect);

        // The first two game overs show none (the first game, then the first chance of the session).
        LoseARound();
        LoseARound("ReplayNextButton");
        Assert.False(TestGame.Printed("[ad] interstitial shown"));
        LoseARound("ReplayNextButton");
        TestGame.Run("wait 0.6");
        Assert.True(TestGame.Printed("[ad] interstitial shown"));
        // Its buttons are locked for a moment.
        TestGame.Run("click ReplayNextButton", "wait 0.1");
        Assert.Contains("== GameOverCanvas", Screen());
        TestGame.Run("wait 1.5");
        // A fourth game over within the same minute shows no interstitial, so the count stays at
        // 1.
        LoseARound("ReplayNextButton");
        TestGame.Run("wait 1");
        Assert.Equal(1, TestGame.Count("[ad] interstitial shown"));
        TestGame.NoErrors();
    }

    [Fact]
    public void TheBackKeyWarnsFirstAndQuitsOnASecondPressWithinTwoSeconds()
    {
        TestGame.Start();
        // Waiting 2.1 seconds lets the first warning lapse, so the second press warns again
        // instead of quitting.
        TestGame.Run("wait 1", "key escape", "wait 2.1", "key escape");
        Assert.Equal(2, TestGame.Count("[toast] Press again to quit"));
        Assert.False(Application.QuitRequested);
        // This press comes 1.5 seconds after the last warning, inside the window, so the game
        // quits.
        TestGame.Run("wait 1.5", "key escape");
        Assert.True(TestGame.Printed("[quit]"));
        Assert.True(Application.QuitRequested);
    }

    // Rules and error paths

    [Fact]
    public void ACostumeWithoutEnoughGemsOpensThePackTabAndKeepsTheGems()
    {
        // 499 gems are not enough for the costume. The shop switches to the pack tab, no gems are
        // spent, and the default Basketball costume stays on.
        GameManager gm = TestGame.Start(Phone("GemCount", 499));
        TestGame.Run("wait 1", "click ShopButton", "wait 0.6", "click CharWindow5/CharButton");
        string screen = Screen();
        Assert.Contains("[PackWindow2/BuyButton]", screen);
        Assert.DoesNotContain("CharWindow", screen);
        Assert.Contains("gems: 499", screen);
        Assert.False(gm.costumeManager.IsCostumeAvailable(5));
        Assert.Equal(CostumeType.Basketball, gm.costumeManager.PlayerCostumeType);
    }

    [Fact]
    public void WithNoNetworkTimeTheGiftIsNotAvailableAndStaysForLater()
    {
        DateTime old = DateTime.UtcNow.AddHours(-1);
        GameManager gm = TestGame.Start(Phone("lastGivenGiftDate", old));
        TestGame.Run("wait 1");
        IWebProxy network = HttpClient.DefaultProxy;
        try
        {
            // The phone goes offline: its proxy setting points at a port where nothing listens.
            var closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            // The finally block restores the default proxy even if the commands throw, so later
            // tests stay online.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
            TestGame.Run("click GiftButton", "wait 0.6");
        }
        finally
        {
            HttpClient.DefaultProxy = network;
        }
        Assert.Contains("NotAvailableText: Gift not available", Screen());
        Assert.DoesNotContain("OpenText", Screen());
        TestGame.Run("tap 360 640", "wait 1");
        Assert.DoesNotContain("== GiftCanvas", Screen());
        Assert.Contains("gems: 0", Screen());
        // Without a network time the gift stays ready for later, and closing the screen gives no
        // gems.
        Assert.True(gm.canvasManager.GiftCanvas.isGiftReady);
    }

    [Fact]
    public void TheMoreGamesCacheIsFetchedAgainOnlyAfterThreeDays()
    {
        // A refresh two days old is kept; one four days old is fetched again, and the button
        // appears once the list has loaded.
        TestGame.Start(Phone("LastServerRefresh", DateTime.UtcNow.AddDays(-2)));
        Assert.False(TestGame.Printed("[log] server request for moregames"));
        TestGame.Start(Phone("LastServerRefresh", DateTime.UtcNow.AddDays(-4)));
        Assert.True(TestGame.Printed("[log] server request for moregames"));
        TestGame.Run("wait 2.2");
        Assert.Contains("[MoreGamesButton]", Screen());
    }
}
