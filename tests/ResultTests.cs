/*
 * Checks the LevelComplete and LevelFailed screens. Their coin and total-score texts come from
 * saved values, and the level score comes from GameManager.levelScore. LevelComplete posts the
 * saved total to the total-score leaderboard, shows an ad and checks achievements within about a
 * second, and its ShareNow sends a plain-text share intent.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using ZenFulcrum.Track;

public class ResultTests : GameTest {
    [Fact]
    public void LevelCompleteScreen() {
        PlayerPrefs.SetInt("totalMoney", 3000);
        PlayerPrefs.SetInt("totalScore", 5000);
        // levelScore is a static field, so it is set directly instead of through a finished ride.
        GameManager.levelScore = 2500;
        string output = Play("load LevelComplete", "wait 1.1");
        Assert.Equal("3000", Text("coinsText"));
        Assert.Equal("2500", Text("levelScoreText"));
        Assert.Equal("5000", Text("totalScoreText"));
        Assert.Contains("leaderboard leaderboard_total_score: score 5000", output);
        Assert.Contains("ad : Finished", output);
        Assert.Contains("achievements checked at total score 5000", output);
        Assert.Contains("start activity: android.content.Intent setAction(ACTION_SEND), setType(text/plain)", Play("send LevelComplete ShareNow"));
        // With no ad ready, LevelComplete prints the level-fail page's ad action 2 instead.
        Advertisement.ready = false;
        Assert.Contains("ad action 2 on the level-fail page", Play("load LevelComplete", "wait 1"));
    }

    [Fact]
    public void LevelFailedScreen() {
        PlayerPrefs.SetInt("totalMoney", 3000);
        PlayerPrefs.SetInt("totalScore", 5000);
        LevelSelection.selectedLevel = 4;
        Assert.Contains("ad action 2 on the level-fail page", Play("load LevelFailed", "wait 1"));
        Assert.Equal("3000", Text("coinsText"));
        Assert.Equal("5000", Text("totalScoreText"));
        // RetryGame reloads the level named from selectedLevel, here Level4, after the fade.
        Play("send LevelFailed RetryGame", "wait 0.4");
        Assert.Equal("Level4", Scene);
    }
}
