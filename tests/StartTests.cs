/*
 * Starts a fresh session and checks that the first screen comes before the main menu, then the
 * main menu itself. It then opens customization and comes back, and finally checks the new save:
 * 100 coins, level 1, balls 1 and 2.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsToTheMainMenuWithAFreshSave()
    {
        using (var session = new Session())
        {
            string output = session.Run("wait 2", "screen", "wait 2", "screen",
                "click MainScreen/_customizationButton", "wait 1", "screen",
                "click CustomizationScreen/_showScreenButton", "wait 1", "screen");

            // Index 0 is the output before the first screen.
            var screens = output.Split("> screen");
            Assert.DoesNotContain("MainScreen", screens[1]);
            Assert.Contains("MainScreen\n  _buttons\n  _playButton\n    Text \"Play\"", screens[2]);
            Assert.Contains("CustomizationScreen", screens[3]);
            Assert.DoesNotContain("MainScreen", screens[3]);
            Assert.Contains("MainScreen", screens[4]);
            Assert.DoesNotContain("CustomizationScreen", screens[4]);

            var save = session.Save;
            Assert.Equal(100, save.Money);
            Assert.Equal(1, save.Level);
            Assert.Equal(new[] { 1, 2 }, save.GetBalls());
        }
    }
}
