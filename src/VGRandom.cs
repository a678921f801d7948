using System;
using System.Collections.Generic;

/// <summary>
/// The game's random numbers, all from one sequence that WithSeed can swap for a seeded one.
/// </summary>
public static class VGRandom
{
    private static Random _random = new Random();

    /// <summary>
    /// A whole number from min to max, both included.
    /// </summary>
    public static int Range(int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        return (int)_random.NextInt64(min, (long)max + 1);
    }

    public static float Range(float min, float max)
    {
        return min + (float)_random.NextDouble() * (max - min);
    }

    /// <summary>
    /// True with the given probability in percent (50 is a coin toss).
    /// </summary>
    public static bool Chance(float percent)
    {
        return _random.NextDouble() * 100.0 < percent;
    }

    public static T GetRandom<T>(this IList<T> list)
    {
        return list[_random.Next(list.Count)];
    }

    /// <summary>
    /// Runs the action on a sequence started from the seed, so the same seed gives the same
    /// numbers; the normal sequence goes on afterwards.
    /// </summary>
    public static void WithSeed(int seed, Action action)
    {
        Random normal = _random;
        _random = new Random(seed);
        try
        {
            action();
        }
        finally
        {
            _random = normal;
        }
    }
}
