/*
 * Tests of the Home scene: each test relaunches through Play.Launch, drives components found in
 * the scene, advances frames with EngineHost.Frame and checks texts, colors, sprite names, panel
 * states and the console output captured in Play.log. A launch without a prefs file starts from a
 * fresh temporary one, so the first test sees the Korean default, while passing
 * EngineHost.prefsFile keeps what SetLanguage stored for the next launch.
 */
using System;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class HomeTests
{
    [Fact]
    public void FirstLaunchIsKoreanAndTheChosenLanguageIsUsedEverywhereAndAtTheNextLaunch()
    {
        Play.Launch("Home");
        var home = Play.Find<HomeLocalization>();
        Assert.Equal("시작", home.H_STARTBTN.text);
        Assert.Equal((home.activeColor, home.deactiveColor), (home.KOR.color, home.ENG.color));
        Assert.Equal("KOR_LOGO", home.H_LOGO.sprite.name);
        // The MadeBy text is read only after the donation panel is shown and one frame has run.
        Play.Find<DonationController>().DonationEnable();
        EngineHost.Frame();
        Assert.Equal("만든 사람들", Play.Text("MadeBy"));

        // Switching language updates the texts, the KOR and ENG button colors and the logo sprites
        // at once, with no frame in between.
        home.SetLanguage("en");
        Assert.Equal(("Start", "Gain"), (home.H_STARTBTN.text, home.GAIN.text));
        Assert.Equal("Swings up and down, tilting as it goes.", home.WRIGHTBROTHER_DETAIL.text);
        Assert.Equal((home.deactiveColor, home.activeColor), (home.KOR.color, home.ENG.color));
        Assert.Equal(("ENG_LOGO", "ENG_LOGO", "ENG_FUTURE"), (home.D_LOGO.sprite.name, home.DESCRIP_LOGO.sprite.name, home.DESCRIP_FUTURE.sprite.name));
        Assert.Equal("Made by", Play.Text("MadeBy"));

        // Passing the same prefs file keeps the stored language even though Launch resets every
        // static value, so the new Home scene already shows English.
        Play.Launch("Home", EngineHost.prefsFile);
        Assert.Equal("Start", Play.Find<HomeLocalization>().H_STARTBTN.text);
        // The choice also reaches the Inception scene's tutorial text after its first frame.
        Play.Find<IntroController>().GoNextScene();
        EngineHost.Frame();
        Assert.Equal("Tap to fly", Play.Text("Tutorial"));
    }

    [Fact]
    public void StartButtonLoadsInception()
    {
        Play.Launch("Home");
        Play.Find<IntroController>().GoNextScene();
        // GoNextScene swaps scenes at once: the Inception controller is present and the Home
        // scene's IntroController is gone before any frame runs.
        Assert.Equal("Inception", EngineHost.sceneName);
        Assert.NotNull(Play.Find<GameController>());
        Assert.Null(Play.Find<IntroController>());
    }

    [Fact]
    public void BackKeyReturnsHomeFromDonationsAndQuitsFromHome()
    {
        Play.Launch("Home");
        Play.Find<DonationController>().DonationEnable();
        // The first Back press from the donation panel only returns to the home panel; a second
        // press from home quits.
        Play.Back();
        Assert.False(EngineHost.quit);
        Assert.Equal((true, false), (Play.Object("HomePanel").activeSelf, Play.Object("DonationPanel").activeSelf));
        Play.Back();
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void DonationPanelOpensAndClosesLeavingOnePanelActive()
    {
        Play.Launch("Home");
        var donation = Play.Find<DonationController>();
        donation.DonationEnable();
        Assert.Equal((false, true), (donation.HomePanel.activeSelf, donation.IAPPanel.activeSelf));
        donation.DonationDisable();
        Assert.Equal((true, false), (donation.HomePanel.activeSelf, donation.IAPPanel.activeSelf));
    }

    [Fact]
    public void DonationsAreRefusedBeforeTheStoreStartsAndAnsweredUnpaidAfter()
    {
        Play.Launch("Home");
        var purchaser = Play.Find<Purchaser>();
        // No frame has run since the launch, so the store is not initialized and both calls only
        // log a failure.
        purchaser.DonateToDesigner();
        purchaser.RestorePurchases();
        Assert.Contains("BuyProductID FAIL. Not initialized.", Play.log.ToString());
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Play.log.ToString());

        Play.Find<DonationController>().DonationEnable();
        EngineHost.Frame();
        Assert.Contains("OnInitialized: PASS", Play.log.ToString());
        // Every public Purchaser method whose name starts with Donate, plus BuySubscription, is
        // invoked through reflection; with no approval each one fails, and the expected count of 5
        // assumes that many such methods.
        foreach (var buy in typeof(Purchaser).GetMethods().Where(m => m.Name.StartsWith("Donate") || m.Name == "BuySubscription"))
        {
            buy.Invoke(purchaser, null);
        }
        Assert.Equal(5, Play.log.ToString().Split("OnPurchaseFailed: FAIL").Length - 1);
        Assert.DoesNotContain("ProcessPurchase", Play.log.ToString());

        // The approval covers only the next purchase, which then reaches ProcessPurchase with its
        // product id.
        UnityPurchasing.ApproveNextPurchase();
        purchaser.DonateToDeveloper();
        Assert.Contains("ProcessPurchase: PASS. Product: 'developer'", Play.log.ToString());
        purchaser.RestorePurchases();
        // Once initialized, restoring is refused as unsupported for the reported LinuxPlayer
        // platform.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Play.log.ToString());
    }

    [Fact]
    public void LeaderboardShowsScoresReportedWhileSignedIn()
    {
        Play.Launch("Home");
        // Launching Home signs in, so a reported score shows on the leaderboard.
        Assert.Contains("Authenticated, checking achievements", Play.log.ToString());
        SocialAPIController.Instance.Score(12);
        Play.Find<IntroController>().ShowLeaderBoard();
        Assert.Contains("YOUR_LEADERBOARD_ID: 12", Play.log.ToString());

        // After signing out, a reported score is refused, and that refusal is the last line
        // logged.
        Play.Find<SocialAPIController>().SignOut();
        SocialAPIController.Instance.Score(20);
        Assert.EndsWith("score submission failed" + Environment.NewLine, Play.log.ToString());

        // With no controller in the scene, Instance makes one that signs in at its start.
        Play.Launch("Inception");
        SocialAPIController.Instance.ShowLeaderboard();
        EngineHost.Frame();
        Assert.Contains("Authenticated, checking achievements", Play.log.ToString());
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesWithItsSprite()
    {
        Play.Launch("Home");
        var sound = Play.Find<SoundController>();
        // Each toggle needs a frame before the listener volume and the button sprite are checked:
        // 0 with Mute, then 1 with Sound.
        sound.muteControll();
        EngineHost.Frame();
        Assert.Equal((0f, "Mute"), (AudioListener.volume, sound.soundBtn.image.sprite.name));
        sound.muteControll();
        EngineHost.Frame();
        Assert.Equal((1f, "Sound"), (AudioListener.volume, sound.soundBtn.image.sprite.name));
    }
}
