/*
 * Starts the main menu with chosen saved prefs and checks its first screen, the rate-us and exit
 * dialogs, the splash and background timing, the move to the showroom, and the cash that rewarded
 * video grants.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Player;

public class MainMenuTests
{
    [Fact]
    public void OpeningShowsCashAndMainButtons()
    {
        string screen = Play("", "UserCash=700");
        Assert.Contains("Cash \"700 Xp\"", screen);
        Assert.True(Advertisement.isInitialized);
        Assert.True(Shown("MainMenuButtons"));
        Assert.False(Shown("RateUsDialog") || Shown("ExitDialog"));
    }

    [Theory]
    [InlineData("ShowRateDialog=3", true)]
    [InlineData("ShowRateDialog=4", false)]
    [InlineData("AlreadyRated=1", false)]
    public void RateDialogOpensEveryThirdLaunchUntilRated(string pref, bool opens)
    {
        // The third pref is ShowRateDialog=3 only in the AlreadyRated case, which shows that a
        // saved rating suppresses the dialog even when the counter would open it; otherwise
        // UserCash=0 fills the slot.
        Play("", pref, pref == "AlreadyRated=1" ? "ShowRateDialog=3" : "UserCash=0");
        Assert.Equal(opens, Shown("RateUsDialog"));
        Assert.Equal(!opens, Shown("MainMenuButtons"));
    }

    [Fact]
    public void SplashEndTurnsTheCamera()
    {
        Play("wait:3");
        Assert.False(Shown("Splash") || Shown("SplashLoading"));
        // Three seconds in, the splash objects are gone and the main camera has turned to a yaw of
        // 32 degrees.
        Assert.Equal(32, Camera.main.transform.eulerAngles.y, 0.5);
    }

    [Fact]
    public void BackgroundShowsOneImageAndTheNextEverySixSeconds()
    {
        Play("");
        Assert.True(Shown("Background1"));
        Game.Step("wait:6");
        Assert.True(Shown("Background2"));
        Assert.False(Shown("Background1") || Shown("Background3") || Shown("Background4"));
    }

    [Fact]
    public void PlayOpensTheShowroomAndZoomsIn()
    {
        Play("Play wait:1");
        Assert.False(Shown("MainMenuButtons"));
        Assert.True(Shown("BusMenuButtons"));
        Assert.Equal(60, Camera.main.fieldOfView);
    }

    [Fact]
    public void RateDialogLikeSavesAndOpensTheStoreLaterCloses()
    {
        // ShowRateDialog=3 opens the dialog at launch; Like saves AlreadyRated=1 and opens the
        // store page, while Later just closes it and leaves the pref unset, so Pref returns -1.
        string log = Play("Facebook Twitter Like", "ShowRateDialog=3");
        Assert.Equal(1, Pref("AlreadyRated"));
        Assert.Contains("Opened market://details?id=", log);
        Assert.True(Shown("MainMenuButtons"));
        Play("Later", "ShowRateDialog=3");
        Assert.False(Shown("RateUsDialog"));
        Assert.Equal(-1, Pref("AlreadyRated"));
    }

    [Fact]
    public void SettingsOpensAndOkCloses()
    {
        Play("Settings");
        Assert.True(Shown("SettingDialog"));
        Assert.False(Shown("MainMenuButtons"));
        Game.Step("SettingsOk");
        Assert.False(Shown("SettingDialog"));
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void ExitDialogShowsAnAdNoReturnsYesQuits()
    {
        // Escape opens the exit dialog with a video ad; No goes back, and Quit followed by Yes
        // sets PlayerLoop.quit.
        string log = Play("key:Escape");
        Assert.True(Shown("ExitDialog"));
        Assert.Contains("Unity Ads: video shown", log);
        Game.Step("No");
        Assert.True(Shown("MainMenuButtons"));
        Game.Step("Quit");
        Game.Step("Yes");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void MoreAppsOpensThePublishersPage()
    {
        Assert.Contains("Opened market://search?q=pub:", Play("MoreApps"));
    }

    [Fact]
    public void FinishedVideoAddsCash()
    {
        Assert.Contains("Cash \"600 Xp\"", Play("Video", "UserCash=100"));
        Assert.Equal(600, Pref("UserCash"));
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void UnfinishedVideoAddsNothing(ShowResult result)
    {
        Play("", "UserCash=100");
        // The result is set after Play has started the menu and before the Video tap, so that tap
        // gets a skipped or failed video and the cash stays at 100.
        Advertisement.result = result;
        Game.Step("Video");
        Assert.Equal(100, Pref("UserCash"));
    }
}
