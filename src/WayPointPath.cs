/*
 * One outgoing link: its destination and the out-state bools, one of which is picked at random on
 * leaving.
 */
using UnityEngine;

[System.Serializable]
public struct WayPointPath
{
    [SerializeField] private WayPoint _wayPoint;
    [SerializeField] private string[] _outStates;

    public WayPoint WayPoint { get { return _wayPoint; } }
    public string[] OutStates { get { return _outStates; } }
}
