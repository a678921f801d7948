using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What a ball did on its way into the hoop: how many times each kind happened.
/// </summary>
public class BallScoreTypes
{
    private readonly Dictionary<BallScoreType, int> _counts;

    public BallScoreTypes()
    {
        _counts = new Dictionary<BallScoreType, int>();
    }

    public BallScoreTypes(Dictionary<BallScoreType, int> counts)
    {
        _counts = new Dictionary<BallScoreType, int>(counts);
    }

    public void Add(BallScoreType type)
    {
        int count;
        _counts.TryGetValue(type, out count);
        _counts[type] = count + 1;
    }

    public bool Contains(BallScoreType type)
    {
        return _counts.ContainsKey(type);
    }

    /// <summary>
    /// True when every given kind is there; null or no kinds at all asks for nothing.
    /// </summary>
    public bool ContainsAll(BallScoreType[] types)
    {
        return types == null || types.All(Contains);
    }

    /// <summary>
    /// The kinds with their counts, in the enum's order.
    /// </summary>
    public IEnumerable<KeyValuePair<BallScoreType, int>> AsEnumerable()
    {
        return _counts.OrderBy(pair => pair.Key);
    }
}
