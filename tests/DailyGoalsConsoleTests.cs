using System.Linq;
using Xunit;

/// <summary>
/// Daily goals, the return to the menu with its rate prompt, and the debug console.
/// </summary>
public class DailyGoalsConsoleTests
{
    private static readonly string[] ShortMatch =
    {
        "click Console/_openButton", "toggle Console/_actions/Game/Match Time: 6", "click Console/_openButton",
        "click MainScreen/_playButton", "wait 4", "click Game/_gamePanel/_starButton", "wait 10", "click Game/_gamePanel/_exitButton", "wait 4"
    };

    [Fact]
    public void NewDayOpensTheDailyGoalsAndAClaimPaysOnce()
    {
        using (var session = new Session())
        {
            session.Run("wait 4");
            var save = session.Save;
            save.WasOnline = true;
            save.LastLaunchDay = 0;
            session.Save = save;

            string output = session.Run("wait 4", "screen", "click Console/_openButton", "click Console/_actions/Game/Complete Daily Goals",
                "click DailyGoalsScreen/_showScreenButton", "wait 1", "click MainScreen/_dailyGoalsButton", "wait 1",
                "click DailyGoalsScreen/_goalsIcons0/_claimButton", "wait 2", "screen", "click DailyGoalsScreen/_goalsIcons0/_claimButton");
            var screens = output.Split("> screen");

            Assert.Contains("DailyGoalsScreen", screens[1]);
            Assert.Equal(3, screens[1].Split('\n').Count(l => l.StartsWith("  _goalsIcons")));
            Assert.Contains("_money \"120\"", screens[2]);
            Assert.Contains("_goalsIcons0/_claimButton is not shown", output);
            Assert.Equal(120, session.Save.Money);
            Assert.Equal(int.MaxValue, session.Save.DailyGoalsValues[0]);
        }
    }

    [Fact]
    public void RatePromptComesAfterFiveMatchesThenFifteenAfterLater()
    {
        using (var session = new Session())
        {
            session.Run("wait 4");
            var save = session.Save;
            save.RateUsMatches = 4;
            session.Save = save;

            string output = session.Run(new[] { "wait 4" }.Concat(ShortMatch)
                .Concat(new[] { "screen", "click MessageBox/_root/_additionalButton", "wait 1" }).Concat(ShortMatch).Append("screen").ToArray());
            var screens = output.Split("> screen");

            Assert.Contains("_headerText \"Do you like our game?\"", screens[1]);
            Assert.Contains("_additionalButton\n      Text \"Later\"", screens[1]);
            Assert.DoesNotContain("_headerText", screens[2]);
            Assert.True(session.Save.IsShowRateUsLater);
            Assert.Equal(1, session.Save.RateUsMatches);
        }
    }

    [Fact]
    public void ConsoleActionsChangeTheSaveAndMatchTimeIsAPair()
    {
        using (var session = new Session())
        {
            string output = session.Run("wait 4", "click Console/_openButton", "click Console/_actions/Money/+100 money",
                "toggle Console/_actions/Game/Match Time: 6", "screen", "toggle Console/_actions/Game/Match Time: 6", "screen",
                "toggle Console/_actions/Game/Match Time: 60", "toggle Console/_actions/Game/Match Time: 6", "click Console/_openButton",
                "click MainScreen/_playButton", "wait 4", "click Game/_gamePanel/_starButton", "wait 2.5", "screen");
            var screens = output.Split("> screen");

            Assert.Contains("Match Time: 60 [off]", screens[1]);
            Assert.Contains("Match Time: 6 [on]", screens[1]);
            // Turning off the only one on turns it back on.
            Assert.Contains("Match Time: 6 [on]", screens[2]);
            Assert.Contains("_timeText \"4\"", screens[3]);
            Assert.Contains("[Log] Money: 200", output);
            Assert.Equal(200, session.Save.Money);
        }
    }
}
