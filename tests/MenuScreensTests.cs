/*
 * Drives the menu screens through Session commands and checks the screen dumps and the save:
 * buying in the shop, choosing a ball and a location, buying a skill, keeping options over a
 * restart, and the statistics screen. Console actions set up money, level or owned items, and the
 * console is clicked closed again before the menu buttons are used. Each test splits the log on ">
 * screen", so piece n holds the nth screen dump.
 */
using System.Linq;
using Xunit;

public class MenuScreensTests
{
    /// <summary>
    /// Waits out start-up, then opens the debug console, whose actions the tests click next.
    /// </summary>
    private static readonly string[] OpenConsole = { "wait 4", "click Console/_openButton" };

    [Fact]
    public void ShopGivesOneNewItemForItsPriceAndRefusesWithoutMoneyOrStock()
    {
        using (var session = new Session())
        {
            // The starting 100 coins buy one item and leave 0, so the second buy shows the coins
            // message, which OK closes.
            var screens = session.Run("wait 4", "click MainScreen/_shopButton", "wait 1", "click ShopScreen/_buyButton", "wait 1", "screen",
                "click ShopScreen/_buyButton", "wait 1", "screen", "click MessageBox/_root/_okButton", "wait 1",
                "click ShopScreen/_showScreenButton", "wait 1", "click MainScreen/_customizationButton", "wait 1", "screen").Split("> screen");

            var save = session.Save;
            Assert.Equal(0, save.Money);
            Assert.Equal(3, save.GetBalls().Length + save.GetLocations().Length - 2);
            Assert.Contains("_moneyText \"0\"", screens[1]);
            Assert.Contains("_contentText \"Not enough coins.\"", screens[2]);
            // The bought item is random, so the expected marker follows whichever kind has a new
            // entry.
            Assert.Contains(save.GetNewBallsCount() > 0 ? "_ballNew" : "_locationNew", screens[3]);
        }
        using (var session = new Session())
        {
            // Opening all stuff and adding 1000 coins means the buy fails for lack of stock, not
            // of money.
            var screens = session.Run(OpenConsole.Concat(new[] { "click Console/_actions/Game/Open All Stuff", "click Console/_openButton",
                "click Console/_actions/Money/+1000 money", "click MainScreen/_shopButton", "wait 1", "click ShopScreen/_buyButton",
                "wait 1", "screen" }).ToArray()).Split("> screen");

            Assert.Contains("_contentText \"You already own every ball and location!\"", screens[1]);
            // 100 plus 1000 with nothing taken off.
            Assert.Equal(1100, session.Save.Money);
        }
    }

    [Fact]
    public void ChosenBallAndLocationAreSavedAndShown()
    {
        using (var session = new Session())
        {
            // Icon 2 is toggled on in both select screens; then a match is started and a ball
            // thrown so the match screen shows the clone.
            var screens = session.Run("wait 4", "click MainScreen/_customizationButton", "wait 1",
                "click CustomizationScreen/_ballsButton", "wait 1", "toggle BallsSelectScreen/Icon 2/_toggle",
                "click BallsSelectScreen/_showScreenButton", "wait 1", "click CustomizationScreen/_locationsButton", "wait 1",
                "toggle LocationsSelectScreen/Icon 2/_toggle", "click LocationsSelectScreen/_showScreenButton", "wait 1", "screen",
                "click CustomizationScreen/_showScreenButton", "wait 1", "click MainScreen/_playButton", "wait 4",
                "click Game/_gamePanel/_starButton", "wait 1", "drag 960 540 900 640", "wait 0.5", "screen").Split("> screen");

            Assert.Contains("_renderer [texture 02]", screens[1]);
            Assert.Contains("_locationImage [image 02]", screens[1]);
            Assert.Contains("_back [image 02]", screens[1]);
            // The match is in the chosen location, and its thrown ball wears the chosen ball.
            Assert.StartsWith("\nscene Location 2\n", screens[2]);
            Assert.Contains("_ballPrefab(Clone)\n        _ballSetter\n          _renderer [texture 02]", screens[2]);
            Assert.Equal(2, session.Save.Ball);
            Assert.Equal(2, session.Save.Location);
        }
    }

    [Fact]
    public void SkillIsBoughtOnlyWithItsLevelAndPrice()
    {
        using (var session = new Session())
        {
            // At 0 coins and the starting level, the first buy is refused for the level; after +10
            // level, for the coins; after +100 coins it goes through.
            var screens = session.Run(OpenConsole.Concat(new[] { "click Console/_actions/Money/-100 money", "click Console/_openButton",
                "click MainScreen/_customizationButton", "wait 1", "click CustomizationScreen/_skillsButton", "wait 1",
                "click SkillsSelectScreen/_buyButton", "wait 1", "screen", "click MessageBox/_root/_okButton", "wait 1",
                "click Console/_openButton", "click Console/_actions/Level/+10 level", "click Console/_openButton",
                "click SkillsSelectScreen/_buyButton", "wait 1", "screen", "click MessageBox/_root/_okButton", "wait 1",
                "click Console/_openButton", "click Console/_actions/Money/+100 money", "click Console/_openButton",
                "click SkillsSelectScreen/_buyButton", "wait 1", "toggle SkillsSelectScreen/Icon 2/_toggle",
                "click SkillsSelectScreen/_showScreenButton", "wait 1", "screen" }).ToArray()).Split("> screen");

            Assert.Contains("\"This skill needs level 10.\"", screens[1]);
            Assert.Contains("\"Not enough coins.\"", screens[2]);
            Assert.Contains("_text \"Multiplier: x3 points for 7 seconds\"", screens[3]);
            var save = session.Save;
            Assert.Equal(new[] { 0, 1, 2 }, save.GetSkills());
            Assert.Equal(2, save.Skill);
            // The buy took the whole 100, and toggling Icon 2 made skill 2 the chosen one.
            Assert.Equal(0, save.Money);
        }
    }

    [Fact]
    public void OptionsPersistOverARestart()
    {
        using (var session = new Session())
        {
            // This first Run turns music off and steps the language once; the second Run starts
            // again and must show both kept.
            session.Run("wait 4", "click MainScreen/_optionsButton", "wait 1", "toggle OptionsScreen/_musicToggle",
                "click OptionsScreen/_languageField/_nextButton");
            string output = Session.LastScreen(session.Run("wait 4", "click MainScreen/_optionsButton", "wait 1", "screen"));

            // The toggle's label is in the newly chosen language.
            Assert.Contains("_musicToggle [off]\n    Label \"Музыка\"", output);
            Assert.Contains("_soundsToggle [on]", output);
            Assert.Contains("_valueText \"Русский\"", output);
        }
    }

    [Fact]
    public void StatisticsShowTheSave()
    {
        using (var session = new Session())
        {
            session.Run("wait 4");
            var save = session.Save;
            // The edited save must reach the screen as the second Run opens statistics; every line
            // not set here shows 0.
            save.SetStatistics(StatisticsType.MaxScore, 42);
            save.SetStatistics(StatisticsType.RatingMatchesWins, 3);
            save.Level = 4;
            save.Xp = 120;
            session.Save = save;

            string output = Session.LastScreen(session.Run("wait 4", "click MainScreen/_statisticsButton", "wait 1", "screen"));

            Assert.Contains("_statisticsText \"Best score: 42\\nMost balls scored: 0\\nBest throw: 0\\nMatches: 0\\nOnline matches: 0\\n"
                + "Rating matches: 0\\nRating wins: 3\"", output);
            Assert.Contains("_levelText \"Level 4\"", output);
            // At level 4 the bar reads the saved 120 against 375.
            Assert.Contains("_xpText \"XP: 120/375\"", output);
        }
    }
}
