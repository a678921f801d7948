using System;
using UnityEngine;

/// <summary>
/// A ball of the BallThrower. While enabled and not thrown it hangs still (kinematic); once
/// thrown it counts what it touches, scores by passing the PreScore and then the Score trigger,
/// and is missed when it has not scored in time.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(SphereCollider))]
public class Ball : MonoBehaviour
{
    // Flight seconds from which a scored ball counts as Hang. The tutorial's Hang aim reaches the
    // hoop after about 1.5 s, its Clean aim after about 1.1 s.
    private const float _hangTime = 1.4f;
    // Seconds after the throw when a ball that has not scored is missed; every thrown ball is put
    // away then.
    private const float _lifeTime = 5f;

    [SerializeField] private BallSetter _ballSetter;

    private Rigidbody _rigidbody;
    private bool _isThrown;
    private bool _isScored;
    private float _throwTime;
    private int _passCount;

    public event Action<Ball> Scored;
    public event Action<Ball> Missed;
    public event Action<Ball, Collider, float> Hited;

    public bool IsEnabled { get; private set; }
    public bool IsBonus { get; private set; }
    public bool IsTutorial { get; private set; }
    public BallScoreTypes ScoreTypes { get; private set; }

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (!_isThrown || Time.time - _throwTime < _lifeTime)
        {
            return;
        }

        if (!_isScored && Missed != null)
        {
            Missed(this);
        }

        Disable();
    }

    public void Enable(bool isBonus, bool isTutorial)
    {
        // Activated first, so a ball that was never active gets its Awake before it is used.
        gameObject.SetActive(true);
        // The ball the player chose in customization.
        _ballSetter.Set(BaseGameData<PlayerData>.Cached.Ball);
        IsEnabled = true;
        IsBonus = isBonus;
        IsTutorial = isTutorial;
        ScoreTypes = new BallScoreTypes();
        _passCount = 0;
        _isThrown = false;
        _isScored = false;
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.isKinematic = true;
    }

    public void Disable()
    {
        IsEnabled = false;
        _isThrown = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A disabled ball stays where it is (BallThrower throws a ball it has just put away).
    /// </summary>
    public void Throw(Vector3 velocity)
    {
        if (!IsEnabled)
        {
            return;
        }

        _rigidbody.isKinematic = false;
        _rigidbody.velocity = velocity;
        _isThrown = true;
        _throwTime = Time.time;
    }

    /// <summary>
    /// Every contact is reported; one with a BallHitType tag counts for a thrown ball until it
    /// scores.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (!IsEnabled)
        {
            return;
        }

        if (Hited != null)
        {
            Hited(this, collision.collider, collision.relativeVelocity.magnitude);
        }

        string hitTag = collision.collider.tag;
        if (_isThrown && !_isScored && Enum.IsDefined(typeof(BallHitType), hitTag))
        {
            // BallHitType shares its numbers with BallScoreType.
            ScoreTypes.Add((BallScoreType)(int)Enum.Parse(typeof(BallHitType), hitTag));
        }
    }

    /// <summary>
    /// The pass triggers count only in BallPassType order; the last one scores.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!IsEnabled || !_isThrown || _isScored || !Enum.IsDefined(typeof(BallPassType), other.tag))
        {
            return;
        }

        BallPassType passType = (BallPassType)Enum.Parse(typeof(BallPassType), other.tag);
        if ((int)passType != _passCount)
        {
            return;
        }

        _passCount++;
        if (passType != BallPassType.Score)
        {
            return;
        }

        _isScored = true;
        if (!ScoreTypes.Contains(BallScoreType.Board) && !ScoreTypes.Contains(BallScoreType.Hoop) && !ScoreTypes.Contains(BallScoreType.Ball))
        {
            ScoreTypes.Add(BallScoreType.Clean);
        }
        if (Time.time - _throwTime >= _hangTime)
        {
            ScoreTypes.Add(BallScoreType.Hang);
        }

        if (Scored != null)
        {
            Scored(this);
        }
    }
}
