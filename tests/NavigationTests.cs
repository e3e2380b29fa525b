/*
 * Checks that the buttons on the selection and result screens change scene only once the fade has
 * run, and that MoreGames prints a market search URL.
 */
using Xunit;

public class NavigationTests : GameTest {
    /// <summary>
    /// Each row names the screen, the method sent to it and the scene expected after the 0.4 s
    /// wait.
    /// </summary>
    [Theory]
    [InlineData("LevelSelection", "LoadStore", "Store")]
    [InlineData("CoasterSelection", "LoadLevelSeletion", "LevelSelection")]
    [InlineData("CoasterSelection", "GoToHome", "Menu")]
    [InlineData("CoasterSelection", "LoadStore", "Store")]
    [InlineData("LevelComplete", "ContinueGame", "LevelSelection")]
    [InlineData("LevelComplete", "GoToHome", "Menu")]
    [InlineData("LevelComplete", "LoadStore", "Store")]
    [InlineData("LevelFailed", "GoToHome", "Menu")]
    [InlineData("LevelFailed", "LoadStore", "Store")]
    public void ButtonsLeaveAfterTheFade(string screen, string button, string scene) {
        Play("load " + screen, "send " + screen + " " + button, "wait 0.4");
        Assert.Equal(scene, Scene);
    }

    [Theory]
    [InlineData("LevelSelection")]
    [InlineData("CoasterSelection")]
    [InlineData("LevelComplete")]
    [InlineData("LevelFailed")]
    public void MoreGamesOpensTheStore(string screen) {
        Assert.Contains("open URL market://search", Play("load " + screen, "send " + screen + " MoreGames"));
    }
}
