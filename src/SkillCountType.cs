/*
 * Two ways to count a skill's length: Duration is 0, Balls is 1.
 */
using UnityEngine;

public enum SkillCountType
{
    Duration,
    Balls
}
