/*
 * Tests the offline match end to end through Session commands, then Ball, BallsHistory and
 * GameObjectsPool directly in a scene. xUnit builds one instance per test, so each test gets its
 * own temp data folder, in which the constructor starts the game and loads location 1, and Dispose
 * resets the engine and deletes the folder. Throw turns one shot into commands: a drag, then
 * collisions and trigger entries sent to the thrown ball, then a wait for it to settle. The direct
 * tests fake hits with Engine.SendCollision and SendTrigger against bare colliders tagged Board,
 * PreScore, Score or Ground.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The offline match: a whole match through the host, and the scoring rules of Ball and
/// BallsHistory that it rests on.
/// </summary>
public class MatchTests : IDisposable
{
    /// <summary>
    /// The clone that a drag throws from the thrower's prefab; Throw aims its contact and enter
    /// commands at this path.
    /// </summary>
    public const string Ball = "Game/_thrower/Balls/_ballPrefab(Clone)";

    /// <summary>
    /// Waits out start-up, opens the match, waits 4 seconds and presses the star to begin; some
    /// tests take only the first three steps.
    /// </summary>
    public static readonly string[] Play =
    {
        "wait 4", "click MainScreen/_playButton", "wait 4", "click Game/_gamePanel/_starButton", "wait 1"
    };

    /// <summary>
    /// PreScore and Score become trigger entries and other kinds collisions: Throw("Board",
    /// "PreScore", "Score") yields the drag, "wait 0.5", "contact &lt;ball&gt; Board", "enter
    /// &lt;ball&gt; PreScore", "enter &lt;ball&gt; Score", "wait 5". Throw() is a shot that touches
    /// nothing.
    /// </summary>
    public static string[] Throw(params string[] touches)
    {
        return new[] { "drag 960 540 900 640", "wait 0.5" }
            .Concat(touches.Select(t => (t == "PreScore" || t == "Score" ? "enter " : "contact ") + Ball + " " + t))
            .Append("wait 5")
            .ToArray();
    }

    /// <summary>
    /// A new GUID per instance, so tests never share a save folder.
    /// </summary>
    private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "basketball-" + Guid.NewGuid().ToString("N"));

    public MatchTests()
    {
        LocationDecorTests.LoadLocation(_dataPath);
    }

    public void Dispose()
    {
        Engine.Reset(_dataPath);
        Directory.Delete(_dataPath, true);
    }

    [Fact]
    public void MatchEndsWithStatsAndPaysTheCompletedGoals()
    {
        using (var session = new Session())
        {
            // Four throws, three of them scored, then a 45-second wait so the match time runs out
            // and the end panel lists the stats.
            string output = Session.LastScreen(session.Run(Play
                .Concat(Throw("Board", "PreScore", "Score"))
                .Concat(Throw("PreScore", "Score"))
                .Concat(Throw())
                .Concat(Throw("Board", "PreScore", "Score"))
                .Concat(new[] { "wait 45", "screen" }).ToArray()));

            Assert.Contains("_pointsText \"Points: 14 (best: 14)\"", output);
            Assert.Contains("_ballsText \"Balls: 3 (best: 3)\"", output);
            // 3 scored of 4 thrown is 75%.
            Assert.Contains("_accuracyText \"Accuracy: 75%\"", output);
            Assert.Contains("\"Score 2 balls Hoop\"", output);
            Assert.Contains("_sounds [sound Board]", output);

            // "Score 3 balls" and "Score 2 balls Board" paid 5 each and gave way to goals 3 and 4.
            var save = session.Save;
            // 100 at start plus the two goals' 5 each gives 110.
            Assert.Equal(110, save.Money);
            Assert.Equal(4, save.GoalIndex);
            // Slots 0 and 2 held the completed goals 0 and 2 and took the next indices 3 and 4, so
            // slot 1 keeps goal 1.
            Assert.Equal(new[] { 3, 1, 4 }, save.Goals);
            Assert.Equal(1, save.GetStatistics(StatisticsType.Matches));
            Assert.Equal(14, save.GetStatistics(StatisticsType.MaxScore));
            Assert.Equal(10, save.GetStatistics(StatisticsType.MaxBallScore));
            Assert.Equal(1, save.RateUsMatches);
        }
    }

    [Fact]
    public void EndPanelGivesBonusTimeRestartsAndExits()
    {
        using (var session = new Session())
        {
            // The video before any match starts an ordinary one.
            string output = session.Run(Play.Take(3).Append("click Game/_gamePanel/_videoButton").Append("wait 1")
                .Concat(Throw("PreScore", "Score"))
                .Concat(new[] { "wait 60", "click Game/_gamePanel/_videoButton", "wait 1", "screen" })
                .Concat(Throw("PreScore", "Score"))
                .Concat(new[] { "wait 15", "screen", "click Game/_gamePanel/_starButton", "wait 1", "screen",
                    "wait 60", "click Game/_gamePanel/_exitButton", "wait 3", "screen" }).ToArray());

            // After the first throw and 60 seconds, the video adds time: one second later the
            // clock reads 14 with the one ball's 10 points. The second ball in the bonus time adds
            // another 10 to the same match, 20 in all. The star then restarts with score 0 and 59
            // seconds, and after 60 more seconds the exit leads to the menu.
            var screens = output.Split("> screen");
            Assert.Contains("_timeText \"14\"", screens[1]);
            Assert.Contains("_scoreText \"10\"", screens[1]);
            Assert.Contains("_pointsText \"Points: 20 (best: 20)\"", screens[2]);
            Assert.Contains("_scoreText \"0\"", screens[3]);
            Assert.Contains("_timeText \"59\"", screens[3]);
            Assert.Contains("MainScreen", screens[4]);
            // Back in the menu over a minute after the first start: the interstitial ad.
            Assert.Contains("[Ad] video", screens[3]);
            // The bonus part is no match of its own: two matches in all.
            Assert.Equal(2, session.Save.GetStatistics(StatisticsType.Matches));
        }
    }

    /// <summary>
    /// A bare box collider whose GameObject carries the given tag; the tests pass Board, PreScore,
    /// Score and Ground.
    /// </summary>
    private static Collider Collider(string tag)
    {
        var collider = new GameObject(tag).AddComponent<BoxCollider>();
        collider.gameObject.tag = tag;
        return collider;
    }

    /// <summary>
    /// global:: is needed because inside this class the name Ball means the path constant above,
    /// not the component type.
    /// </summary>
    private static global::Ball Thrown()
    {
        var ball = UnityEngine.Object.Instantiate(Engine.Find("Game/_thrower/_ballPrefab").GetComponent<global::Ball>());
        ball.Enable(false, false);
        ball.Throw(new Vector3(-3, 4, 0));
        return ball;
    }

    [Fact]
    public void BallScoresThroughBothTriggersWithWhatItTouched()
    {
        var board = Collider("Board");
        var preScore = Collider("PreScore");
        var score = Collider("Score");

        // PreScore then Score is the scoring order; the Board collision before them is what the
        // ball keeps as its only kind.
        var banked = Thrown();
        int scored = 0;
        banked.Scored += b => scored++;
        Engine.SendCollision(banked.gameObject, board);
        Engine.SendTrigger(banked.gameObject, preScore);
        Engine.SendTrigger(banked.gameObject, score);
        Assert.Equal(1, scored);
        Assert.Equal(new[] { BallScoreType.Board }, banked.ScoreTypes.AsEnumerable().Select(p => p.Key));

        // Without a Board, Hoop or Ball hit it is clean; after a long flight it also hangs.
        var clean = Thrown();
        // Two seconds of flight before the hits give this ball Hang as well as Clean; touching the
        // Ground doesn't keep it from being clean.
        Engine.Run(2);
        Engine.SendCollision(clean.gameObject, Collider("Ground"));
        Engine.SendTrigger(clean.gameObject, preScore);
        Engine.SendTrigger(clean.gameObject, score);
        // OrderBy is stable and false sorts before true, so Clean and Hang keep their own order
        // and Ground is moved to the end.
        Assert.Equal(new[] { BallScoreType.Clean, BallScoreType.Hang, BallScoreType.Ground },
            clean.ScoreTypes.AsEnumerable().Select(p => p.Key).OrderBy(k => k.ToString() == "Ground"));

        // Passing the Score trigger from below is no score, and an unscored ball is missed in time.
        var missed = Thrown();
        int misses = 0;
        missed.Scored += b => scored++;
        missed.Missed += b => misses++;
        // Score before PreScore is the wrong order, so this ball never scores; six seconds later
        // it is reported missed and disabled.
        Engine.SendTrigger(missed.gameObject, score);
        Engine.SendTrigger(missed.gameObject, preScore);
        Engine.Run(6);
        Assert.Equal(1, scored);
        Assert.Equal(1, misses);
        Assert.False(missed.IsEnabled);
    }

    [Fact]
    public void HistoryCountsKindsRowsAndAccuracy()
    {
        // Eight shots in order: Board, Board, missed, Board, clean (the empty string sends no
        // Board hit), Board, Board, Board.
        var history = new BallsHistory();
        var board = Collider("Board");
        foreach (var hits in new[] { "Board", "Board", null, "Board", "", "Board", "Board", "Board" })
        {
            if (hits == null)
            {
                history.AddMissed();
                continue;
            }
            var ball = Thrown();
            if (hits.Length > 0)
            {
                Engine.SendCollision(ball.gameObject, board);
            }
            Engine.SendTrigger(ball.gameObject, Collider("PreScore"));
            Engine.SendTrigger(ball.gameObject, Collider("Score"));
            history.Add(ball);
        }

        Assert.Equal(7, history.Scored);
        // 7 scored of 8 is 87.5%, reported as 88.
        Assert.Equal(88, history.Accuracy);
        Assert.Equal(6, history.GetCount(new[] { BallScoreType.Board }));
        Assert.Equal(1, history.GetCount(new[] { BallScoreType.Clean }));
        // No ball had a Hoop hit, so the pair Board and Hoop counts 0.
        Assert.Equal(0, history.GetCount(new[] { BallScoreType.Board, BallScoreType.Hoop }));
        Assert.Equal(3, history.GetMaxCountInARow(new[] { BallScoreType.Board }));
        // The longest Board run is the last three; with null any scored ball counts, so the run
        // after the miss (Board, clean, Board, Board, Board) makes 5.
        Assert.Equal(5, history.GetMaxCountInARow(null));
        // An empty history reports 0 rather than dividing by zero.
        Assert.Equal(0, new BallsHistory().Accuracy);
    }

    [Fact]
    public void PoolReusesPutObjectsRecyclesWhenFullAndDestroysThemAll()
    {
        var prefab = new GameObject("Item").AddComponent<BoxCollider>();
        // Building the pool deactivates the prefab itself, so instances made from it stay inactive
        // until handed out.
        var pool = new GameObjectsPool<BoxCollider>(prefab, false, 2, 3);
        Assert.False(prefab.gameObject.activeSelf);

        var first = pool.Get(true);
        var second = pool.Get(true);
        var third = pool.Get(true);
        var objects = new[] { first.gameObject, second.gameObject, third.gameObject };
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(3, pool.Count);

        // Full: the oldest active one is handed out again.
        Assert.Same(first, pool.Get(true));
        // The fourth Get finds three objects all handed out, reuses the oldest and moves it to the
        // end of the order.
        Assert.Equal(new[] { second, third, first }, pool.ToArray());

        // A put object is taken again where it is asked for.
        pool.Put(second);
        Assert.False(second.gameObject.activeSelf);
        Assert.Same(second, pool.Get(new Vector3(1, 2, 3), Quaternion.identity, true));
        Assert.Equal(new Vector3(1, 2, 3), second.transform.position);

        // After second was put and taken again, index 0 holds third, and that is the one put back.
        pool.PutAt(0);
        Assert.False(third.gameObject.activeSelf);
        pool.PutAll();
        // Count drops to 0 after PutAll, so it counts only handed-out objects.
        Assert.Equal(0, pool.Count);

        pool.Get(true);
        pool.DestroyAll();
        // The destroyed objects include ones that were put back, not only the one handed out last.
        Assert.All(objects, o => Assert.True(o == null));
        // With every object destroyed the pool is empty, so index 0 is out of range.
        Assert.Throws<ArgumentOutOfRangeException>(() => pool.PutAt(0));
    }
}
