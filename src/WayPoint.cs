/*
 * Holds one waypoint's inspector data: links to other points, behaviors an agent may play on
 * arrival, animator floats set on arrival, per-axis target rotations that apply only when their
 * flags are on, and a zone around the point. Awake wraps the arrays in read-only collections and
 * finds the WayPointCollection above it, so these properties are null until Awake has run.
 * IsStartPoint is the only settable member and is set by an agent selected in the editor.
 */
using System.Collections.ObjectModel;
using UnityEngine;

public class WayPoint : MonoBehaviour
{
    [SerializeField] private WayPointPath[] _pointPaths;
    [SerializeField] private WayPointBehavior[] _behaviors;
    [SerializeField] private WayPointParameter[] _parameters;
    [SerializeField] private bool _setRotationX;
    [SerializeField] private float _rotationX;
    [SerializeField] private bool _setRotationY;
    [SerializeField] private float _rotationY;
    [SerializeField] private bool _setRotationZ;
    [SerializeField] private float _rotationZ;
    /// <summary>
    /// Full size of the box an agent's target falls in; each axis is offset by up to half, so
    /// (2,0,4) gives ±1 on x, none on y and ±2 on z.
    /// </summary>
    [SerializeField] private Vector3 _zone = Vector3.one;

    public ReadOnlyCollection<WayPointPath> PointPaths { get; private set; }
    public ReadOnlyCollection<WayPointBehavior> Behaviors { get; private set; }
    public ReadOnlyCollection<WayPointParameter> Parameters { get; private set; }
    public Vector3 Zone { get { return _zone; } }
    public bool SetRotationX { get { return _setRotationX; } }
    public float RotationX { get { return _rotationX; } }
    public bool SetRotationY { get { return _setRotationY; } }
    public float RotationY { get { return _rotationY; } }
    public bool SetRotationZ { get { return _setRotationZ; } }
    public float RotationZ { get { return _rotationZ; } }
    public WayPointCollection WayPointCollection { get; private set; }
    public bool IsStartPoint { get; set; }

    private void Awake()
    {
        PointPaths = new ReadOnlyCollection<WayPointPath>(_pointPaths);
        Behaviors = new ReadOnlyCollection<WayPointBehavior>(_behaviors);
        Parameters = new ReadOnlyCollection<WayPointParameter>(_parameters);
        // Searches this object and its parents; it is null if none has one, and an agent starting
        // here then never starts its loop.
        WayPointCollection = GetComponentInParent<WayPointCollection>();
    }
}
