/*
 * Online modes are numbered from 1, so default(OnlineType), 0, matches none.
 */
using UnityEngine;

public enum OnlineType
{
    Rating = 1,
    HeadToHead = 2,
    Party = 3,
    WithFriends = 4
}
