/*
 * Runs the tutorial's first step and two skills through the host, scoring with throws built by
 * MatchTests and reading the screens printed after them.
 */
using System.Linq;
using Xunit;

public class TutorialSkillTests
{
    /// <summary>
    /// Each point of the aim line shows up as one line holding a "_pointPrefab(Clone)".
    /// </summary>
    private static int AimPoints(string screen)
    {
        return screen.Split('\n').Count(line => line.Contains("_pointPrefab(Clone)"));
    }

    [Fact]
    public void TutorialStepCompletesWithAScoredBallAndMovesOn()
    {
        using (var session = new Session())
        {
            string output = session.Run(new[] { "wait 4", "click MainScreen/_tutorialButton", "wait 3", "screen",
                    "click Game/_tutorialButton", "wait 5" }
                .Concat(MatchTests.Throw("PreScore", "Score"))
                .Append("screen").ToArray());

            var screens = output.Split("> screen");
            Assert.Contains("_tutorialText \"Drag to aim and release to throw the ball into the hoop!\"", screens[1]);
            Assert.DoesNotContain("_gamePanel", screens[1]);
            // The demo ball flies on its own while the player reads.
            Assert.Contains("_ballPrefab(Clone)", screens[1]);
            Assert.Contains("_tutorialText \"Follow the aim line and score:\\nBOARD\"", screens[2]);
            // Only the first tutorial is marked as completed after this one step.
            Assert.Equal(new[] { TutorialType.First }, session.Save.CompletedTutorials);
        }
    }

    [Fact]
    public void SkillsChangeThePointsForTheirTimeAndTheAimForTheirThrows()
    {
        using (var session = new Session())
        {
            // Skill 2: points times 3 for 7 seconds.
            string output = session.Run(new[] { "wait 4", "click Console/_openButton", "click Console/_actions/Game/Open All Stuff",
                    "click MainScreen/_customizationButton", "wait 1", "click CustomizationScreen/_skillsButton", "wait 1",
                    "toggle SkillsSelectScreen/Icon 2/_toggle", "click SkillsSelectScreen/_showScreenButton", "wait 1",
                    "click CustomizationScreen/_showScreenButton", "wait 1" }
                .Concat(MatchTests.Play.Skip(1))
                .Append("click Game/_skillButton")
                .Concat(MatchTests.Throw("PreScore", "Score")).Append("screen").Append("wait 1")
                .Concat(MatchTests.Throw("PreScore", "Score")).Append("screen").ToArray());

            var screens = output.Split("> screen");
            // While skill 2 is active, a clean ball counts 30, which is 10 times 3, shown in
            // colour.
            Assert.Contains("_ballScoreText \"Clean = <color=#FFFF80FF>30</color>\"", screens[1]);
            // The second clean ball counts the plain 10, so the score is 30 + 10 = 40.
            Assert.Contains("_ballScoreText \"Clean = 10\"", screens[2]);
            Assert.Contains("_scoreText \"40\"", screens[2]);
            // The save keeps skill 2 as the one chosen in the skills screen.
            Assert.Equal(2, session.Save.Skill);
        }
        // A new session starts from a new data folder, so it plays with the default skill.
        using (var session = new Session())
        {
            // Skill 0: the next thrown ball gets an aim line twice as long.
            var screens = session.Run(MatchTests.Play.Concat(new[] { "screen", "click Game/_skillButton",
                "drag 960 540 900 640", "wait 0.5", "screen", "drag 960 540 900 640", "wait 0.5", "screen" }).ToArray()).Split("> screen");
            // Skip(1) drops the text before the first screen: the aim line has 40 points before
            // the skill, 80 for the throw after it and 40 again for the next throw.
            Assert.Equal(new[] { 40, 80, 40 }, screens.Skip(1).Select(AimPoints));
        }
    }
}
