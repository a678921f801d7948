/*
 * Drives the example host through Session with typed commands, then checks the printed screens and
 * the save file left in the session's data folder. The cloud test runs once so a device save
 * exists, then writes a copy with more play time into the cloud folder and starts again. The two
 * rating tests share one command script that raises the level through the console, goes online and
 * starts a rating search. One test plays on to the result; the other stops there and checks the
 * penalty applied at the next start.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Sign-in with the cloud save, and rating matches against the bots the empty room leaves.
/// </summary>
public class OnlineTests
{
    /// <summary>
    /// The console's +10 level action brings the fresh level 1 save to level 11. The three screens
    /// show the search, then the room after 34 seconds, then the match 10 seconds later. Ending
    /// here quits the host in the middle of the match, which the leaving test counts on.
    /// </summary>
    private static readonly string[] ToRatingMatch =
    {
        "wait 4", "click Console/_openButton", "click Console/_actions/Level/+10 level", "click Console/_openButton",
        "click MainScreen/_onlineButton", "wait 1", "click AvatarScreen/_doneButton", "wait 1", "click OnlineScreen/_ratingButton", "wait 1",
        "screen", "wait 34", "screen", "wait 10", "screen"
    };

    [Fact]
    public void CloudSaveWithMorePlayTimeIsOfferedAndReplacesTheDevice()
    {
        using (var session = new Session())
        {
            session.Run("wait 4");
            var cloud = session.Save;
            // The extra 20 seconds make the cloud copy's play time higher than the device's.
            cloud.PlayedTime += 20;
            cloud.Money = 555;
            string cloudPath = Path.Combine(session.DataPath, "cloud", "player.gd");
            File.WriteAllBytes(cloudPath, GameDataService.Serialize(cloud));
            // The play time is also written as text in a ".time" file beside the cloud save.
            File.WriteAllText(cloudPath + ".time", cloud.PlayedTime.ToString());

            // Pressing OK takes the button labelled "Cloud", so the device save should then hold
            // the cloud's 555 coins.
            string output = Session.LastScreen(session.Run("wait 4", "screen", "click MessageBox/_root/_okButton", "wait 3"));

            Assert.Contains("_headerText \"Cloud save\"", output);
            Assert.Contains("Coins: 555", output);
            Assert.Contains("_okButton\n      Text \"Cloud\"", output);
            Assert.Contains("_cancelButton\n      Text \"Device\"", output);
            Assert.Equal(555, session.Save.Money);
        }
    }

    [Fact]
    public void RatingSearchFillsWithABotAndTheMatchMovesTheXp()
    {
        using (var session = new Session())
        {
            // Index 0 is the output before the first screen, so indexes 1 to 4 are the four
            // screens.
            var screens = session.Run(ToRatingMatch.Concat(new[] { "wait 55", "screen" }).ToArray()).Split("> screen");

            Assert.Contains("_title \"Rating\"", screens[1]);
            Assert.Contains("_loadingPanel", screens[1]);
            Assert.Equal(2, screens[2].Split('\n').Count(l => l.StartsWith("  _playerItem(Clone)")));
            // Index 2 of this split is the second player item; its first quoted text is read as
            // the score.
            string botScore(string screen) => screen.Split("_playerItem(Clone)")[2].Split('"')[1];
            Assert.True(int.Parse(botScore(screens[3])) > int.Parse(botScore(screens[2])));
            // The player threw nothing: the bot wins and wears the crown.
            var results = screens[4].Split("_restartButton")[0].Split("_resultItem(Clone)");
            // The split is cut at the restart button, so results[1] and results[2] are the two
            // result rows.
            Assert.Contains("_crown", results[1]);
            // The bot has asked for a rematch, or (one time in ten) left.
            Assert.Matches(@"_status \[image (Restart|Left)\]", results[1]);
            Assert.DoesNotContain("_crown", results[2]);
            Assert.Contains("_name \"Player\"", results[2]);

            // A loss at level 11 against a bot of level 8 to 14 costs 70 to 130 of the 825 XP of level 11.
            var save = session.Save;
            // The loss takes the player from 11 back down to 10, with Xp left in level 10; a loss
            // of 100 leaves Xp at 725.
            Assert.Equal(10, save.Level);
            Assert.InRange(save.Xp, 825 - 130, 825 - 70);
            // A finished match leaves no pending penalty.
            Assert.Equal(0, save.CarmaXp);
            Assert.Equal(1, save.GetStatistics(StatisticsType.RatingMatches));
            Assert.Equal(1, save.GetStatistics(StatisticsType.OnlineMatches));
        }
    }

    [Fact]
    public void LeavingARatingMatchCostsTheXpAtTheNextStart()
    {
        using (var session = new Session())
        {
            session.Run(ToRatingMatch);
            var left = session.Save;
            // Leaving mid match stores the penalty as negative CarmaXp and keeps level 11 for now.
            Assert.InRange(left.CarmaXp, -130, -70);
            Assert.Equal(11, left.Level);

            // The next start applies it: CarmaXp of -100 gives level 10 with 725 Xp, and CarmaXp
            // goes back to 0.
            session.Run("wait 4");
            var save = session.Save;
            Assert.Equal(10, save.Level);
            Assert.Equal(825 + left.CarmaXp, save.Xp);
            Assert.Equal(0, save.CarmaXp);
            Assert.Equal(1, save.GetStatistics(StatisticsType.RatingMatches));
        }
    }
}
