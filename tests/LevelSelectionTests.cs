/*
 * Checks the LevelSelection screen for a saved unlockLevels count: which tiles are locked, which
 * page the grid opens on, paging, picking a level, leaving for the menu and the paid unlock of
 * every level. GridX reads the local x of the allLevels grid, so each page shows as a further step
 * of -900.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : GameTest {
    static float GridX => GameObject.Find("allLevels").transform.localPosition.x;

    [Fact]
    public void OpenLevelSelection() {
        // With 5 unlocked, level 5 is playable with its LoadCurrentLevel script and collider
        // enabled, while level 6 stays locked with its collider off.
        PlayerPrefs.SetInt("unlockLevels", 5);
        PlayerPrefs.SetInt("totalMoney", 1200);
        Play("load LevelSelection");
        Assert.False(Shown("levelLock5"));
        Assert.True(Shown("levelLock6"));
        Assert.True(Get<LoadCurrentLevel>("level5").enabled && Get<BoxCollider>("level5").enabled);
        Assert.False(Get<BoxCollider>("level6").enabled);
        Assert.Equal("1200", Text("coinsText"));
        // A saved count of 16, beyond the 15 that UnlockAllLevels grants, must still load without
        // an exception and unlock level 15.
        PlayerPrefs.SetInt("unlockLevels", 16);
        Assert.DoesNotContain("Exception", Play("load LevelSelection"));
        Assert.False(Shown("levelLock15"));
    }

    /// <summary>
    /// The grid opens on the page holding the highest unlocked level. For example, 4 unlocked opens
    /// at x = -900 and 13 opens at the last page, -3600.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(4, -900)]
    [InlineData(9, -1800)]
    [InlineData(12, -2700)]
    [InlineData(13, -3600)]
    public void OpensOnThePageOfTheHighestUnlockedLevel(int unlockLevels, float x) {
        PlayerPrefs.SetInt("unlockLevels", unlockLevels);
        Play("load LevelSelection", "wait 2");
        Assert.Equal(x, GridX, 1);
        // A saved 0 is raised to 1 by the load, so the stored count is at least 1 afterwards.
        Assert.Equal(Math.Max(unlockLevels, 1), PlayerPrefs.GetInt("unlockLevels"));
    }

    [Fact]
    public void PageThroughLevels() {
        Play("load LevelSelection");
        // Six nextLevels stop at -3600, the last page. Six preLevels followed by one nextLevels
        // then land at -900, so paging clamps at both ends.
        Play(Enumerable.Repeat("send LevelSelection nextLevels", 6).Append("wait 2").ToArray());
        Assert.Equal(-3600, GridX, 1);
        Play(Enumerable.Repeat("send LevelSelection preLevels", 6).Append("send LevelSelection nextLevels").Append("wait 2").ToArray());
        Assert.Equal(-900, GridX, 1);
    }

    [Fact]
    public void PickALevel() {
        PlayerPrefs.SetInt("unlockLevels", 2);
        // Clicking the locked level 3 leaves the screen in place. Clicking the unlocked level 2
        // opens CoasterSelection and records 2 in selectedLevel.
        Play("load LevelSelection", "click level3");
        Assert.Equal("LevelSelection", Scene);
        Play("click level2");
        Assert.Equal("CoasterSelection", Scene);
        Assert.Equal(2, LevelSelection.selectedLevel);
    }

    [Fact]
    public void LeaveWithSoundAndFade() {
        // LoadMenu plays buttonSound and sets BgFadeObj to full alpha at once, but changes scene
        // only after the 0.4 s wait. A saved soundKey of 1 mutes the sound.
        string output = Play("load LevelSelection", "send LevelSelection LoadMenu");
        Assert.Contains("play sound buttonSound", output);
        Assert.Equal(1, Get<Image>("BgFadeObj").alpha);
        Assert.Equal("LevelSelection", Scene);
        Play("wait 0.4");
        Assert.Equal("Menu", Scene);
        PlayerPrefs.SetInt("soundKey", 1);
        Assert.DoesNotContain("play sound", Play("load LevelSelection", "send LevelSelection LoadMenu"));
    }

    [Fact]
    public void UnlockAllLevelsOnlyWhenPaid() {
        // Without payment, unlockLevels keeps the value 1 the load wrote. Paying raises it to 15
        // and clears every lock.
        Play("load LevelSelection", "send LevelSelection UnlockAllLevels");
        Assert.Equal(1, PlayerPrefs.GetInt("unlockLevels"));
        Assert.True(Shown("levelLock2"));
        GoogleIAB.paysForTest = true;
        Play("send LevelSelection UnlockAllLevels");
        Assert.Equal(15, PlayerPrefs.GetInt("unlockLevels"));
        Assert.False(Shown("levelLock15"));
    }
}
