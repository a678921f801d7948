/*
 * Inspector settings for what an agent does on arriving at a point: the animator bool held during
 * the stay, random triggers within it, the settle time and the range of the random stay length.
 */
using UnityEngine;

[System.Serializable]
public class WayPointBehavior
{
    [SerializeField] private string _inState;
    [SerializeField] private WayPointTrigger[] _triggers;
    /// <summary>
    /// Also widens the arrival threshold, and its half is the smoothing time of the settle.
    /// </summary>
    [SerializeField] private float _transitionTime = 0.25f;
    [SerializeField] private float _minStateTime = 1.0f;
    [SerializeField] private float _maxStateTime = 10.0f;
    [SerializeField] private string _additionalData;

    public string InState { get { return _inState; } }
    public float TransitionTime { get { return _transitionTime; } }
    public float MinStateTime { get { return _minStateTime; } }
    public float MaxStateTime { get { return _maxStateTime; } }
    public WayPointTrigger[] Triggers { get { return _triggers; } }
    public string AdditionalData { get { return _additionalData; } }
}
