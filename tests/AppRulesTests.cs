/*
 * Checks App's static rules directly, with no running game: GetBallPoints on counts of hit kinds,
 * GetMatchXp on two levels and a result, and ChangeGoal stepping a fresh PlayerData along its goal
 * ladder.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The rules of App that matches, goals and online play rest on.
/// </summary>
public class AppRulesTests
{
    /// <summary>
    /// Repeated kinds are counted before scoring, so (Board, Board, Hoop) becomes {Board: 2, Hoop:
    /// 1} inside one BallScoreTypes.
    /// </summary>
    private static int Points(params BallScoreType[] types)
    {
        var counts = new Dictionary<BallScoreType, int>();
        foreach (var type in types)
        {
            counts[type] = counts.TryGetValue(type, out int count) ? count + 1 : 1;
        }
        return App.GetBallPoints(new BallScoreTypes(counts));
    }

    [Fact]
    public void BallPointsAddTheHitsAndMultiplyByTheRareKinds()
    {
        Assert.Equal(0, Points());
        Assert.Equal(4, Points(BallScoreType.Board, BallScoreType.Hoop));
        Assert.Equal(12, Points(BallScoreType.Clean, BallScoreType.Board));
        Assert.Equal(6, Points(BallScoreType.Board, BallScoreType.Board, BallScoreType.Hoop));
        Assert.Equal(100, Points(BallScoreType.Ground, BallScoreType.Hang));
    }

    [Fact]
    public void MatchXpFollowsLevelsAndNeverTurnsAWinIntoALoss()
    {
        Assert.Equal(130, App.GetMatchXp(10, 13, true));
        // The expected values include 0 for a win (20 and 5) and for losses (4 and 9, 20 and 40);
        // no asserted win is negative.
        Assert.Equal(0, App.GetMatchXp(20, 5, true));
        Assert.Equal(0, App.GetMatchXp(4, 9, false));
        Assert.Equal(-40, App.GetMatchXp(7, 9, false));
        Assert.Equal(-150, App.GetMatchXp(20, 15, false));
        Assert.Equal(0, App.GetMatchXp(20, 40, false));
    }

    [Fact]
    public void GoalLadderHandsOutTheNextGoalUntilTheLast()
    {
        var data = new PlayerData();
        data.CheckProperties();
        Assert.Equal(new[] { 0, 1, 2 }, data.Goals);

        // Goals 0 to 2 are already handed out, so slot 1 gets index 3, and the returned goal is
        // that one.
        var goal = App.ChangeGoal(1, data);
        Assert.Equal(3, data.GoalIndex);
        Assert.Equal(new[] { 0, 3, 2 }, data.Goals);
        Assert.Equal(GoalType.Balls, goal.Type);
        Assert.Equal(5, goal.Value);

        // A slot past the end is clamped to the last one.
        App.ChangeGoal(7, data);
        // Slot 7 is treated as slot 2, which takes index 4, the next after 3.
        Assert.Equal(4, data.Goals[2]);

        // Past the ladder's end there is no goal to give: the slot is marked -1.
        data.GoalIndex = 1000;
        Assert.Null(App.ChangeGoal(0, data));
        Assert.Equal(-1, data.Goals[0]);
    }
}
