/*
 * Root of a waypoint group that points find with GetComponentInParent. It holds the gizmo switch
 * and the colours for start points, points and lines. An agent only starts if its start point
 * finds one.
 */
using UnityEngine;

public class WayPointCollection : MonoBehaviour
{
    [SerializeField] private bool _drawGizmos = true;
    [SerializeField] private Color _startPointColor = Color.yellow;
    [SerializeField] private Color _pointColor = Color.green;
    [SerializeField] private Color _lineColor = Color.cyan;

    public bool IsDrawGizmos
    {
        get { return _drawGizmos; }
        set { _drawGizmos = value; }
    }

    public Color StartPointColor
    {
        get { return _startPointColor; }
    }
    
    public Color PointColor
    {
        get { return _pointColor; }
    }
    
    public Color LineColor
    {
        get { return _lineColor; }
    }
}
