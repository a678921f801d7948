/*
 * Names two call points for static batching: Awake 0, Start 1.
 */
using UnityEngine;

public enum StaticBatchCallType
{
    Awake = 0,
    Start,
}
