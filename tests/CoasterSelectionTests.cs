/*
 * Drives the CoasterSelection screen through the shared command runner and checks the cart picker.
 * It covers which carts start locked, and what picking, buying, watching videos and paying do to
 * the saved coasterN keys and the coin total. It also checks when Continue may load the selected
 * level. Each test starts from the cleared saved values set up by GameTest, so any key a test does
 * not set reads as empty or zero. Commands run in order, within one Play call and across calls, so
 * later assertions see whatever state the earlier commands left.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class CoasterSelectionTests : GameTest {
    [Fact]
    public void OpenCartSelection() {
        // coaster3 is marked unlocked before loading. coaster1 is never set, yet the load must
        // write it as unlocked, so cart 1 is available even on an empty save.
        PlayerPrefs.SetString("coaster3", "unlock");
        PlayerPrefs.SetInt("totalMoney", 700);
        Play("load CoasterSelection");
        Assert.Equal("unlock", PlayerPrefs.GetString("coaster1"));
        Assert.Equal("700", Text("coinsText"));
        // Only cart 1's model shows at first, and cart 2 is still locked. The locks on cart 1 and
        // the pre-unlocked cart 3 are hidden.
        Assert.True(Shown("cartModel1") && Shown("cartLock2"));
        Assert.False(Shown("cartModel2") || Shown("buyBtn") || Shown("watchVideoBtn2") || Shown("cartLock1") || Shown("cartLock3"));
    }

    [Fact]
    public void PickACart() {
        // The 3 s wait lets the camera finish moving to the picked tile. For cart 4 it ends at x =
        // 30, compared to one decimal place.
        Play("load CoasterSelection", "send cartTile4 CheckIndx", "wait 3");
        Assert.True(Shown("cartModel4") && Shown("buyBtn") && Shown("watchVideoBtn4"));
        Assert.False(Shown("cartModel1"));
        // Picking sets both the static currentCoaster and the instance's continueIndx to the
        // tile's number.
        Assert.Equal(4, CoasterSlection.currentCoaster);
        Assert.Equal(4, CoasterSlection._instance.continueIndx);
        // A locked cart dims Continue to 0.4 alpha and shows the buy and video buttons. Picking
        // the unlocked cart 1 afterwards restores full alpha and hides both buttons.
        Assert.Equal(0.4f, Get<Image>("continueBtn").alpha);
        Assert.Equal(30, Camera.main.transform.position.x, 1);
        Play("send cartTile1 CheckIndx");
        Assert.Equal(1, Get<Image>("continueBtn").alpha);
        Assert.False(Shown("buyBtn") || Shown("watchVideoBtn4"));
    }

    [Fact]
    public void BuyACartOnlyWithEnoughCoins() {
        PlayerPrefs.SetInt("totalMoney", 2500);
        // 2500 coins cannot buy cart 4, so no key is written and nothing is spent. Cart 3 does go
        // through, leaving 2500 - 2000 = 500, which is both saved and shown.
        Play("load CoasterSelection", "send cartTile4 CheckIndx", "send CoasterSelection BuyCoaster");
        // An unset string key reads as an empty string, which is how these tests check that a cart
        // stayed locked.
        Assert.Equal("", PlayerPrefs.GetString("coaster4"));
        Assert.Equal(2500, PlayerPrefs.GetInt("totalMoney"));
        Assert.True(Shown("cartLock4"));
        Play("send cartTile3 CheckIndx", "send CoasterSelection BuyCoaster");
        Assert.Equal("unlock", PlayerPrefs.GetString("coaster3"));
        Assert.Equal(500, PlayerPrefs.GetInt("totalMoney"));
        Assert.Equal("500", Text("coinsText"));
        Assert.False(Shown("cartLock3"));
    }

    [Fact]
    public void StartTheRideOnlyWithAnUnlockedCart() {
        LevelSelection.selectedLevel = 2;
        // Cart 2 is locked on an empty save, so ContinueGame stays on this screen. After cart 1 is
        // picked, it loads Level2, named from selectedLevel 2 and also stored in
        // Loading.nextlevel. The 0.4 s wait covers the fade before the scene change.
        Play("load CoasterSelection", "send cartTile2 CheckIndx", "send CoasterSelection ContinueGame", "wait 0.4");
        Assert.Equal("CoasterSelection", Scene);
        Play("send cartTile1 CheckIndx", "send CoasterSelection ContinueGame", "wait 0.4");
        Assert.Equal("Level2", Scene);
        Assert.Equal("Level2", Loading.nextlevel);
    }

    [Fact]
    public void UnlockByVideos() {
        Play("load CoasterSelection");
        // With no tile picked, the videos count toward cart 3. Four finished views leave one to
        // go, and the fifth unlocks it.
        Play(Enumerable.Repeat("send CoasterSelection WatchVideo", 4).ToArray());
        Assert.Equal("Watch 1\nvideos to unlock", Text("viewsText"));
        Assert.Equal("", PlayerPrefs.GetString("coaster3"));
        Play("send CoasterSelection WatchVideo");
        Assert.Equal("unlock", PlayerPrefs.GetString("coaster3"));
        Assert.False(Shown("cartLock3"));
        // AfterWatchingVideosforCoaster takes the cart number as its argument and writes that
        // cart's unlock key directly.
        Play("send CoasterSelection AfterWatchingVideosforCoaster 4");
        Assert.Equal("unlock", PlayerPrefs.GetString("coaster4"));
    }

    [Fact]
    public void OnlyAFinishedVideoCounts() {
        Play("load CoasterSelection");
        // A skipped ad neither counts as a view nor pays coins, so the counter stays at 5 and the
        // total at 0.
        Advertisement.result = ShowResult.Skipped;
        Play("send CoasterSelection WatchVideo", "send CoasterSelection CoinsVideo");
        Assert.Equal("Watch 5\nvideos to unlock", Text("viewsText"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalMoney"));
        // When no ad is ready, WatchVideo prints a toast instead of showing one.
        Advertisement.ready = false;
        Assert.Contains("toast: Video is getting ready, please wait", Play("send CoasterSelection WatchVideo"));
    }

    [Fact]
    public void CoinsForAVideo() {
        PlayerPrefs.SetInt("totalMoney", 100);
        // A finished coins video adds 500: 100 + 500 = 600, saved, shown in coinsText and
        // announced by a toast.
        string output = Play("load CoasterSelection", "send CoasterSelection CoinsVideo");
        Assert.Equal(600, PlayerPrefs.GetInt("totalMoney"));
        Assert.Equal("600", Text("coinsText"));
        Assert.Contains("toast: Congratulations! 500 Coins added", output);
    }

    [Fact]
    public void UnlockAllCartsOnlyWhenPaid() {
        Play("load CoasterSelection", "send CoasterSelection UnlockAllCoasters");
        Assert.Equal("", PlayerPrefs.GetString("coaster6"));
        // Without a paid purchase, UnlockAllCoasters writes nothing. With paysForTest set, it
        // unlocks coaster1 through coaster6 and hides their locks.
        GoogleIAB.paysForTest = true;
        Play("send CoasterSelection UnlockAllCoasters");
        Assert.All(Enumerable.Range(1, 6), i => Assert.Equal("unlock", PlayerPrefs.GetString("coaster" + i)));
        Assert.False(Shown("cartLock6"));
    }

    [Fact]
    public void PageThroughCartsAndShare() {
        // Two nextLevels pages move the allCoasters row to x = -30, and two preLevels pages bring
        // it back to 0. The 2 s waits let each slide finish.
        Play("load CoasterSelection", "send CoasterSelection nextLevels", "send CoasterSelection nextLevels", "wait 2");
        Assert.Equal(-30, GameObject.Find("allCoasters").transform.localPosition.x, 1);
        string output = Play("send CoasterSelection preLevels", "send CoasterSelection preLevels", "send CoasterSelection ShareNow", "wait 2");
        Assert.Equal(0, GameObject.Find("allCoasters").transform.localPosition.x, 1);
        Assert.Contains("share now", output);
    }
}
