using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every resolved ball of a match in order: a scored one with its kinds, a missed one as null.
/// </summary>
public class BallsHistory
{
    private readonly List<BallScoreTypes> _balls = new List<BallScoreTypes>();

    public int Scored
    {
        get { return _balls.Count(ball => ball != null); }
    }

    public int Thrown
    {
        get { return _balls.Count; }
    }

    /// <summary>
    /// Scored balls in percent of the thrown ones, rounded; 0 before the first ball.
    /// </summary>
    public int Accuracy
    {
        get { return Thrown == 0 ? 0 : Mathf.RoundToInt(Scored * 100f / Thrown); }
    }

    public void Add(Ball ball)
    {
        _balls.Add(ball.ScoreTypes);
    }

    public void AddMissed()
    {
        _balls.Add(null);
    }

    /// <summary>
    /// Scored balls having all the types (null: every scored ball).
    /// </summary>
    public int GetCount(BallScoreType[] types)
    {
        return _balls.Count(ball => ball != null && ball.ContainsAll(types));
    }

    /// <summary>
    /// The longest run of consecutive balls that scored with all the types (null: any scored
    /// ball); a miss or a ball without them breaks the run.
    /// </summary>
    public int GetMaxCountInARow(BallScoreType[] types)
    {
        int max = 0;
        int row = 0;
        foreach (BallScoreTypes ball in _balls)
        {
            row = ball != null && ball.ContainsAll(types) ? row + 1 : 0;
            max = Mathf.Max(max, row);
        }
        return max;
    }
}
