/*
 * Runs the bus showroom reached by Play and checks the arrows, locks and prices, buying with saved
 * cash, selecting an owned or locked bus, rewarded video from either ad network, the unlock-all
 * purchase and the turning display bus.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Player;

public class ShowroomTests
{
    [Fact]
    public void ArrowsStepThroughTheBusesAndShowTheLock()
    {
        Play("Play Right");
        Assert.True(Shown("Bus6") && Shown("busInfo6") && Shown("locked") && Shown("Buy"));
        Assert.False(Shown("Bus5") || Shown("busInfo5"));
        Assert.Equal("1000 $", Find<BusSelectionScriptNew>().BusPriceText.text);
        Game.Step("Left");
        Assert.True(Shown("Bus5"));
        Assert.False(Shown("locked") || Shown("Buy"));
    }

    [Fact]
    public void ArrowsHideAtTheEnds()
    {
        // Left is already hidden on the first bus, and once six Right taps have reached Bus11 the
        // seventh finds no arrow.
        string log = Play("Play Left Right Right Right Right Right Right Right");
        Assert.Contains("Tap Left: nothing to tap", log);
        Assert.Contains("Tap Right: nothing to tap", log);
        Assert.True(Shown("Bus11"));
        Assert.False(Shown("Right"));
    }

    [Fact]
    public void BuyingTakesThePriceAndOwnsTheBus()
    {
        // The one-Right bus costs 1000, so buying it from 1500 leaves 500 and saves Bus2Status=1;
        // the second Right does not change which bus BuyYes buys.
        Play("Play Right Buy Right BuyYes", "UserCash=1500");
        Assert.Equal(1, Pref("Bus2Status"));
        Assert.Equal(500, Pref("UserCash"));
        Assert.False(Shown("BuyDialog"));
        Play("Play Right Buy BuyNo", "UserCash=1500");
        Assert.Equal(-1, Pref("Bus2Status"));
        Assert.False(Shown("BuyDialog"));
    }

    [Fact]
    public void TooLittleCashOpensTheNotEnoughCashDialog()
    {
        // With 1500 cash, buying the bus two Right taps away opens NotEnoughCashDialog and leaves
        // Bus3Status unset.
        Play("Play Right Right Buy", "UserCash=1500");
        Assert.True(Shown("NotEnoughCashDialog"));
        Assert.False(Shown("BuyDialog"));
        Game.Step("CashOk");
        Assert.False(Shown("NotEnoughCashDialog"));
        Assert.Equal(-1, Pref("Bus3Status"));
    }

    [Fact]
    public void SelectingAnOwnedBusLoadsTheLevelSelection()
    {
        string log = Play("Play Right Select", "Bus2Status=1");
        Assert.Equal(2, Pref("SelectedBus"));
        Assert.Contains("Loaded scene LevelSelection", log);
    }

    [Fact]
    public void SelectingALockedBusOpensTheBuyFlow()
    {
        // Cash equal to the 1000 price still leads to the buy dialog rather than a selection, so
        // SelectedBus stays unset.
        Play("Play Right Select", "UserCash=1000");
        Assert.True(Shown("BuyDialog"));
        Assert.Equal(-1, Pref("SelectedBus"));
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        Play("Play Back");
        Assert.True(Shown("MainMenuButtons"));
        Assert.False(Shown("BusMenuButtons"));
    }

    [Fact]
    public void VideoFromEitherNetworkAddsCash()
    {
        Play("Play Video");
        Assert.Equal(500, Pref("UserCash"));
        // With Unity Ads uninitialised the Video button hides after a frame, and a loaded AdMob
        // rewarded video brings it back; the second reward lifts cash to 1000.
        Advertisement.isInitialized = false;
        Game.Step("wait:0");
        Assert.False(Shown("Video"));
        Find<GoogleMobileAdsDemoScript>().rewardedVideoLoaded = true;
        Game.Step("wait:0");
        Game.Step("Video");
        Assert.Equal(1000, Pref("UserCash"));
    }

    [Fact]
    public void UnlockAllNeedsAPaidPurchase()
    {
        string log = Play("Play unlockall");
        Assert.Contains("Store: unlockall not paid", log);
        Assert.Equal(-1, Pref("Bus2Status"));
        Assert.True(Shown("unlockall"));
        // A saved InAppDone=1 leads to Bus7Status being 1 by the time Right is tapped, with both
        // unlockall and the lock hidden.
        Play("Play Right", "InAppDone=1");
        Assert.Equal(1, Pref("Bus7Status"));
        Assert.False(Shown("unlockall") || Shown("locked"));
    }

    [Fact]
    public void ShowroomBusTurnsThirtyDegreesASecond()
    {
        Play("Play");
        var bus = GameObject.Find("vehicle").transform;
        float before = bus.eulerAngles.y;
        Game.Step("wait:2");
        Assert.Equal(63, bus.eulerAngles.y - before, 0.5);
    }
}
