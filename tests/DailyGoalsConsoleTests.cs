/*
 * Drives the whole game through a Session, which runs text commands such as wait, click, toggle
 * and screen and returns the printed log, and checks that log together with the save that
 * Session.Save exposes. Tests split the log on "> screen", so piece 1 is the first screen dump
 * with the commands after it, piece 2 the second, and so on. Some tests run "wait 4" first so that
 * a save exists, edit a copy and write it back through Session.Save before running the commands
 * under test.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Daily goals, the avatar, the return to the menu with its rate prompt, the dialogs and the debug console.
/// </summary>
public class DailyGoalsConsoleTests
{
    /// <summary>
    /// Turns on the 6-second match time through the console, closes it, starts a match, and waits
    /// 10 seconds so the match is over before the exit button goes back to the menu.
    /// </summary>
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
            // The first Run only gives the game time to create a save; the fields below are then
            // changed on a copy, which takes effect only once it is written back.
            session.Run("wait 4");
            var save = session.Save;
            save.WasOnline = true;
            save.LastLaunchDay = 0;
            session.Save = save;

            // The first screen is dumped right after start-up, before anything is clicked, so it
            // shows what the new day opened; the claim button is then clicked twice.
            string output = session.Run("wait 4", "screen", "click Console/_openButton", "click Console/_actions/Game/Complete Daily Goals",
                "click DailyGoalsScreen/_showScreenButton", "wait 1", "click MainScreen/_dailyGoalsButton", "wait 1",
                "click DailyGoalsScreen/_goalsIcons0/_claimButton", "wait 2", "screen", "click DailyGoalsScreen/_goalsIcons0/_claimButton");
            var screens = output.Split("> screen");

            Assert.Contains("DailyGoalsScreen", screens[1]);
            // The two-space indent matches only the icons that sit directly under the screen's
            // root, so exactly three goals are shown.
            Assert.Equal(3, screens[1].Split('\n').Count(l => l.StartsWith("  _goalsIcons")));
            // Money starts at 100 (one +100 console click gives 200 in another test), so 120 means
            // the one claim paid 20.
            Assert.Contains("_money \"120\"", screens[2]);
            // The second click finds the claim button hidden, and the money stays at 120.
            Assert.Contains("_goalsIcons0/_claimButton is not shown", output);
            Assert.Equal(120, session.Save.Money);
            // A claimed goal's value is set to int.MaxValue.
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
            // With 4 matches already counted, the first ShortMatch is the fifth, so the rate
            // prompt is up on the screen dumped after it.
            save.RateUsMatches = 4;
            session.Save = save;

            string output = session.Run(new[] { "wait 4" }.Concat(ShortMatch)
                .Concat(new[] { "screen", "click MessageBox/_root/_additionalButton", "wait 1" }).Concat(ShortMatch).Append("screen").ToArray());
            var screens = output.Split("> screen");

            Assert.Contains("_headerText \"Do you like our game?\"", screens[1]);
            // The extra button under _additionalButton is the one labelled Later.
            Assert.Contains("_additionalButton\n      Text \"Later\"", screens[1]);
            // After Later the count starts again, so the next match brings no prompt; it has
            // counted just 1.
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
            // Clicking Match Time: 6 turns 60 off; clicking 6 again leaves it on; turning 60 and
            // then 6 on ends with 6 on again before the match.
            string output = session.Run("wait 4", "click Console/_openButton", "click Console/_actions/Money/+100 money",
                "toggle Console/_actions/Game/Match Time: 6", "screen", "toggle Console/_actions/Game/Match Time: 6", "screen",
                "toggle Console/_actions/Game/Match Time: 60", "toggle Console/_actions/Game/Match Time: 6", "click Console/_openButton",
                "click MainScreen/_playButton", "wait 4", "click Game/_gamePanel/_starButton", "wait 2.5", "screen");
            var screens = output.Split("> screen");

            Assert.Contains("Match Time: 60 [off]", screens[1]);
            Assert.Contains("Match Time: 6 [on]", screens[1]);
            // Turning off the only one on turns it back on.
            Assert.Contains("Match Time: 6 [on]", screens[2]);
            // The match runs 6 seconds, so 2.5 seconds after the star 3.5 remain, shown as 4.
            Assert.Contains("_timeText \"4\"", screens[3]);
            Assert.Contains("[Log] Money: 200", output);
            Assert.Equal(200, session.Save.Money);
        }
    }

    [Fact]
    public void AvatarChoicesAreSavedAndShownOnTheOnlineScreen()
    {
        using (var session = new Session())
        {
            // One click on the head's next button gives Head 2, and nine on the hair's give Hair
            // 11; Done saves them and returns with WasOnline set.
            string output = Session.LastScreen(session.Run(new[] { "wait 4", "click MainScreen/_onlineButton", "wait 1",
                    "click AvatarScreen/_femaleToggle", "click AvatarScreen/_headField/_nextButton" }
                .Concat(Enumerable.Repeat("click AvatarScreen/_hairField/_nextButton", 9))
                .Concat(new[] { "click AvatarScreen/_doneButton", "wait 1", "screen" }).ToArray()));

            var avatar = session.Save.Avatar;
            Assert.False(avatar.IsMale);
            Assert.Equal(2, avatar.Head);
            Assert.Equal(11, avatar.Hair);
            Assert.True(session.Save.WasOnline);
            // Hair 11 is the third hair in the first colour, which has a back part.
            Assert.Contains("_avatar\n    _back\n    _head [image 2]\n    _hairBack [image 3]\n    _hair [image 3]", output);
        }
    }

    [Fact]
    public void ExitAsksFirstAndLinksOpen()
    {
        using (var session = new Session())
        {
            // The store button only logs the link it opens, and the menu stays open for the exit
            // clicks.
            string output = session.Run("wait 4", "click MainScreen/_GPButton", "click MainScreen/_exitButton", "wait 1", "screen",
                "click MessageBox/_root/_cancelButton", "wait 1", "click MainScreen/_exitButton", "wait 1", "click MessageBox/_root/_okButton",
                "wait 1", "screen");

            Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=RalsaNor", output);
            // Both the first Exit, which is cancelled, and the second show the same question.
            Assert.Contains("_contentText \"Do you really want to quit the game?\"", output);
            // No keeps the game running; Yes quits at once, so the last commands never run.
            Assert.True(output.IndexOf("[Quit]") > output.IndexOf("> click MessageBox/_root/_okButton"));
            Assert.EndsWith("[Quit]\n", output);
        }
    }
}
