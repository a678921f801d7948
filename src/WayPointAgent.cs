/*
 * Walks an animated object through a graph of waypoints. The travel loop never moves the object
 * itself: it only turns it toward a target and measures how far it moved each frame. UpdateAgent
 * travels to a randomised target, then sets the point's animator floats, plays a random behavior
 * with a smoothed settle, random triggers and a random stay, picks a path, sets its out-state bool
 * and restarts itself for the next leg. InterruptLogic lets subclasses pause that loop to run
 * their own coroutine. Every start and stop of the loop uses the string "UpdateAgent".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class WayPointAgent : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, as Awake and Start read it without checks.
    /// </summary>
    [SerializeField] private WayPoint _startPoint;
    [SerializeField] private float _rotationSpeed = 1.0f;
    [SerializeField] private float _accuracy = 0.1f;
    /// <summary>
    /// Animator bool set when a chosen path lists no out-states.
    /// </summary>
    [SerializeField] private string _defaultOutState;
    /// <summary>
    /// Locked axes keep the agent's current coordinate whenever a new target is chosen.
    /// </summary>
    [SerializeField] private bool _lockXPosition;
    [SerializeField] private bool _lockYPosition;
    [SerializeField] private bool _lockZPosition;

    private WayPoint _currentPoint;
    private WayPointBehavior _currentBehavior;
    private float _yVelocity;
    private Vector3 _targetPosition;
    private string _lastOutStateName;
    /// <summary>
    /// Matches _lastOutStateName while travelling and is null once arrived, so an interrupt only
    /// restores the bool of an unfinished leg.
    /// </summary>
    private string _interruptedState;

    protected Animator Animator { get; private set; }
    protected bool IsMoving { get; private set; }

    protected virtual void Awake()
    {
        Animator = GetComponent<Animator>();

        _currentPoint = _startPoint;
        // The first target is the spawn spot itself, so the first travel loop ends at once.
        transform.position = _targetPosition = GetNewPosition(_currentPoint);
    }

    protected virtual void Start()
    {
        if (_startPoint.WayPointCollection != null)
        {
            StartCoroutine("UpdateAgent");
        }
    }

    protected virtual void Update()
    {
        // Non-positive inspector values are clamped, rotation speed to 0.1 and accuracy to 0.01.
        if (_rotationSpeed <= 0.0f)
        {
            _rotationSpeed = 0.1f;
        }

        if (_accuracy <= 0.0f)
        {
            _accuracy = 0.01f;
        }

        // Subclass hook, called every frame once a behavior is chosen, including during travel
        // toward its point.
        if (_currentBehavior != null)
        {
            CurrentWayBehaviorUpdate(_currentBehavior);
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (_startPoint != null)
        {
            // Never reset here, so the flag stays set after the agent is deselected.
            _startPoint.IsStartPoint = true;
        }
    }

    protected virtual WayPoint GetNextPoint(WayPoint currentPoint)
    {
        // Uniform pick. This draw is separate from the one that chose the out-state, so with
        // several paths the two may come from different paths.
        return currentPoint.PointPaths[Random.Range(0, currentPoint.PointPaths.Count)].WayPoint;
    }

    protected virtual void CurrentWayBehaviorUpdate(WayPointBehavior currentBehavior)
    {
        // Nothing
    }

    protected void InterruptLogic(IEnumerator coroutine, bool setNextPoint = false)
    {
        // Only when idle at a point with paths: starts the next leg first, so the restarted loop
        // travels instead of replaying the arrival.
        if (setNextPoint == true && IsMoving == false && _currentPoint.PointPaths.Count > 0)
        {
            var path = _currentPoint.PointPaths[Random.Range(0, _currentPoint.PointPaths.Count)];

            _interruptedState = _lastOutStateName =
                path.OutStates.Length > 0 ? path.OutStates[Random.Range(0, path.OutStates.Length)] : _defaultOutState;

            Animator.SetBool(_lastOutStateName, true);

            _currentPoint = GetNextPoint(_currentPoint);
            _targetPosition = GetNewPosition(_currentPoint);
        }

        StartCoroutine(DoInterruptLogic(coroutine));
    }

    private void LookAt(Vector3 targetPos, float speed)
    {
        // Within closeDistance the turn rate grows as the target nears. With speed 1.6 and
        // rotation speed 1, closeDistance is 5; at distance 2 the scale is 1 / 2 / 0.1 = 5 instead
        // of 1.
        var closeDistance = speed / (_rotationSpeed * 0.32f);
        var distance = Vector3.Distance(transform.position, _targetPosition);
        var rotationSpeedScale = distance < closeDistance ? _rotationSpeed / distance / 0.1f : _rotationSpeed;

        var targetRotation = Quaternion.LookRotation(targetPos - transform.position);

        transform.rotation =
            Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeedScale * Time.deltaTime);
    }

    private IEnumerator UpdateAgent()
    {
        // The behavior belongs to the point being approached and is chosen at departure, so its
        // transition time sets the arrival threshold below.
        _currentBehavior = _currentPoint.Behaviors.Count > 0 ? _currentPoint.Behaviors[Random.Range(0, _currentPoint.Behaviors.Count)] : null;
        var transitionTime = _currentBehavior != null ? _currentBehavior.TransitionTime : 0.0f;
        IsMoving = true;

        var speed = 0.0f;

        // Stops short by half the distance covered at the measured speed over the transition, plus
        // accuracy. Speed 2, transition 0.25 and accuracy 0.1 stop the loop within 0.35, and
        // SmoothDamp covers the rest.
        while (Vector3.Distance(transform.position, _targetPosition) > speed * transitionTime * 0.5f + _accuracy)
        {
            LookAt(_targetPosition, speed);
            var prevPos = transform.position;
            yield return new WaitForEndOfFrame();

            // Measured from actual movement; a zero deltaTime, as when paused, gives 0 rather than
            // dividing by zero.
            speed = Time.deltaTime > 0.0f ? Vector3.Distance(transform.position, prevPos) / Time.deltaTime : 0.0f;
        }

        IsMoving = false;

        _interruptedState = null;

        if (_currentPoint.Parameters.Count > 0)
        {
            foreach (var parameter in _currentPoint.Parameters)
            {
                Animator.SetFloat(parameter.Name, parameter.Value);
            }
        }

        if (string.IsNullOrEmpty(_lastOutStateName) == false)
        {
            Animator.SetBool(_lastOutStateName, false);
        }

        if (_currentBehavior != null)
        {
            // Float Random.Range includes both ends.
            var time = Random.Range(_currentBehavior.MinStateTime, _currentBehavior.MaxStateTime);

            Animator.SetBool(_currentBehavior.InState, true);
            // Updates the animator with a zero time step so the new bool is evaluated this frame.
            Animator.Update(0.0f);

            var moveSpeed = Vector3.zero;
            var rotateSpeedX = 0.0f;
            var rotateSpeedY = 0.0f;
            var rotateSpeedZ = 0.0f;

            var startTime = Time.time;

            while (Time.time - startTime < transitionTime)
            {
                // Smoothing time is half the transition time. With a zero transition this loop
                // never runs and the position is not snapped.
                transform.position =
                    Vector3.SmoothDamp(transform.position, _targetPosition, ref moveSpeed, transitionTime * 0.5f);
                var angles = transform.eulerAngles;

                if (_currentPoint.SetRotationX == true)
                {
                    angles.x = Mathf.SmoothDampAngle(angles.x, _currentPoint.RotationX, ref rotateSpeedX,
                        transitionTime * 0.5f);
                }

                if (_currentPoint.SetRotationY == true)
                {
                    angles.y = Mathf.SmoothDampAngle(angles.y, _currentPoint.RotationY, ref rotateSpeedY,
                        transitionTime * 0.5f);
                }

                if (_currentPoint.SetRotationZ == true)
                {
                    angles.z = Mathf.SmoothDampAngle(angles.z, _currentPoint.RotationZ, ref rotateSpeedZ,
                        transitionTime * 0.5f);
                }

                transform.eulerAngles = angles;

                yield return new WaitForEndOfFrame();
            }

            if (_currentBehavior.Triggers.Length > 0)
            {
                var triggers = _currentBehavior.Triggers;

                // Trigger delays are deducted from the stay time. Stay 5 with delays 2 then 4
                // fires once, and the 4 ends the loop unfired with 3 left to wait.
                while (true)
                {
                    var trigger = triggers[Random.Range(0, triggers.Length)];
                    var triggerTime = Random.Range(trigger.MinDelay, trigger.MaxDelay);

                    if (time < triggerTime)
                    {
                        break;
                    }

                    yield return new WaitForSeconds(triggerTime);
                    time -= triggerTime;

                    Animator.SetTrigger(trigger.Name);
                }
            }

            // Whatever stay time the triggers left unused.
            yield return new WaitForSeconds(time);

            Animator.SetBool(_currentBehavior.InState, false);
        }

        // A dead end: the loop is not restarted, and the agent stays until InterruptLogic starts
        // it again.
        if (_currentPoint.PointPaths.Count == 0)
        {
            yield break;
        }

        var pointPath = _currentPoint.PointPaths[Random.Range(0, _currentPoint.PointPaths.Count)];

        _interruptedState = _lastOutStateName =
            pointPath.OutStates.Length > 0 ? pointPath.OutStates[Random.Range(0, pointPath.OutStates.Length)] : _defaultOutState;

        Animator.SetBool(_lastOutStateName, true);

        _currentPoint = GetNextPoint(_currentPoint);
        _targetPosition = GetNewPosition(_currentPoint);

        // A fresh coroutine for each leg. Starting it by name lets StopCoroutine("UpdateAgent")
        // stop it.
        StartCoroutine("UpdateAgent");
    }

    /// <summary>
    /// StopCoroutine by name only stops coroutines started by that string, which is why every
    /// UpdateAgent start passes it.
    /// </summary>
    private IEnumerator DoInterruptLogic(IEnumerator coroutine)
    {
        // Clears the travel bool and the behavior's in-state bool while the interrupt runs. The
        // restart re-picks a behavior for _currentPoint.
        StopCoroutine("UpdateAgent");

        if (string.IsNullOrEmpty(_interruptedState) == false)
        {
            Animator.SetBool(_interruptedState, false);
        }

        if (_currentBehavior != null)
        {
            Animator.SetBool(_currentBehavior.InState, false);
        }

        // Waits until the given coroutine has finished.
        yield return StartCoroutine(coroutine);

        if (string.IsNullOrEmpty(_interruptedState) == false)
        {
            Animator.SetBool(_interruptedState, true);
        }

        StartCoroutine("UpdateAgent");
    }
    
    private Vector3 GetNewPosition(WayPoint point)
    {
        // Each axis draws uniformly within half the zone around the point. A point at x = 10 with
        // zone.x = 4 gives x between 8 and 12.
        return new Vector3(_lockXPosition == true ? transform.position.x : (point.transform.position.x + Random.Range(-point.Zone.x, point.Zone.x) * 0.5f),
            _lockYPosition == true ? transform.position.y : (point.transform.position.y + Random.Range(-point.Zone.y, point.Zone.y) * 0.5f),
            _lockZPosition == true ? transform.position.z : (point.transform.position.z + Random.Range(-point.Zone.z, point.Zone.z) * 0.5f));
    }
}
