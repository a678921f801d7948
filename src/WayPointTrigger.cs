/*
 * Animator trigger name and delay range. An agent waits a random delay within it, taken from its
 * stay, then fires the trigger.
 */
using UnityEngine;

[System.Serializable]
public struct WayPointTrigger
{
    [SerializeField] private string _name;
    [SerializeField] private float _minDelay;
    [SerializeField] private float _maxDelay;

    public string Name { get { return _name; } }
    public float MinDelay { get { return _minDelay; } }
    public float MaxDelay { get { return _maxDelay; } }
}
