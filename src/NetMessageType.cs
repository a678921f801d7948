/*
 * Defines network message kinds; WantRestart is 2 and UpdateLevel is 3.
 */
using UnityEngine;

public enum NetMessageType
{
    Init = 0,
    Score = 1,
    WantRestart,
    UpdateLevel,
}
