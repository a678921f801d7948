/*
 * Spawns balls from a reused pool, lets the player steer an aim vector by dragging the mouse,
 * previews the flight with pooled point markers and launches the ball on release. Each frame
 * Update spawns a ball when enabled and none is held, adds drag deltas to _throw, and
 * CalculateThrow turns _throw into _velocity and simulates the path. ThrowBall hands _velocity to
 * the ball, may start follow-up balls, and hides the preview. Ball events are re-raised through
 * this component's own events. Tutorial mode replaces mouse input with a coroutine that tweens the
 * aim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BallThrower : MonoBehaviour
{
    [SerializeField]
    Ball _ballPrefab;

    [SerializeField]
    ParticlesRenderElement _pointPrefab;

    [SerializeField]
    SpriteRenderer _lastPoint;

    [SerializeField]
    TextMesh _lastPointText;

    [SerializeField]
    Transform _groundPoint;

    [SerializeField]
    LayerMask _pointsReflectLayer;

    [SerializeField]
    int _pointsCount = 40,
        _maxPointsCount = 80;

    [SerializeField]
    Rect _spawnZone = new Rect(-10, 2, 5, 1.5f);
    Cloth _net;
    Vector3 _throw,
        _velocity,
        _tempVelocity,
        _tempPosition,
        _lastMousePos;
    Ball _currentBall;
    ParticlesRenderElement[] _points;
    Camera _camera;
    Transform _ballsParent,
        _pointsParent;
    int _currentPointsCount;
    float _startTime;
    int _sniperBallLength,
        _multiBallCount;
    bool _isTutorialBall;
    Color _lastPointColor;
    Tweener _tutorialTween;
    public event System.Action<Ball> BallThrowed,
        BallScored,
        BallMissed;
    public event System.Action<Ball, Collider, float> BallHited;

    void Awake()
    {
        _ballsParent = new GameObject("Balls").transform;
        _pointsParent = new GameObject("Points").transform;
        _ballsParent.SetParent(transform);
        _pointsParent.SetParent(transform);
        // Sized so the clamped count set in CreateBall always fits; the extra slot for the path
        // end is _lastPoint, not an array entry.
        _points = new ParticlesRenderElement[_pointsCount + _maxPointsCount];
        for (int i = 0; i < _points.Length; ++i)
        {
            _points[i] = Instantiate(_pointPrefab);
            _points[i].transform.SetParent(_pointsParent);
            _points[i].gameObject.SetActive(false);
        }
        _lastPointColor = _lastPoint.color;
        _camera = Camera.main;
    }

    void Start()
    {
        _net = FindObjectOfType<Cloth>();
    }

    void Update()
    {
        // A tutorial ball ignores the mouse; only the preview is refreshed so it follows the
        // tweened aim.
        if (_isTutorialBall)
        {
            CalculateThrow();
            return;
        }
        // Disabling while a ball is held drops it with zero velocity, which also clears the
        // preview.
        if (IsEnabled && _currentBall == null)
            CreateBall();
        else if (!IsEnabled && _currentBall != null)
        {
            _velocity = Vector3.zero;
            ThrowBall();
        }
        // y is divided by aspect times height, which equals the pixel width, so both axes use
        // screen-width units and a drag of equal length moves x and y equally.
        Vector3 pos = Input.mousePosition,
            mousePos = new Vector3(pos.x / _camera.pixelWidth, Input.mousePosition.y / _camera.aspect / _camera.pixelHeight);
        if (Input.GetMouseButtonDown(0))
        {
            _lastMousePos = mousePos;
            _startTime = Time.realtimeSinceStartup;
        }
        if (Input.GetMouseButton(0))
        {
            // A drag of a quarter of the screen width to the right adds 0.25 * 12 = 3 to _throw.x.
            _throw += (mousePos - _lastMousePos) * 12;
            _lastMousePos = mousePos;
        }
        else if (Input.GetMouseButtonUp(0) && Time.realtimeSinceStartup - _startTime > .1f)
        {
            // Reached only when the press lasted over 0.1 s, so a quick tap does not throw; the
            // next ball is spawned at once.
            ThrowBall();
            CreateBall();
        }
        CalculateThrow();
    }

    void OnDestroy()
    {
        // Handlers were attached once per ball in GetFreeBall, so every pooled ball is detached
        // here.
        foreach (Ball ball in _balls)
        {
            ball.Scored -= OnBallScored;
            ball.Missed -= OnBallMissed;
            ball.Hited -= OnBallHited;
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(_spawnZone.center, _spawnZone.size);
    }

    public bool IsEnabled { get; set; }

    public void SetTutorialBall(Vector2 aim)
    {
        // Tutorial play is only allowed while normal throwing is disabled.
        if (IsEnabled)
            return;
        ClearTutorialBall();
        _isTutorialBall = true;
        StartCoroutine(ProcessTutorial(aim));
    }

    public void ClearTutorialBall()
    {
        _isTutorialBall = false;
        // This also stops any running ThrowMultiBalls coroutines.
        StopAllCoroutines();
        if (_tutorialTween != null)
            _tutorialTween.Kill();
        if (_currentBall == null)
            return;
        // The tutorial ball is disabled, then passed through ThrowBall so the reference is cleared
        // and the preview hidden.
        _currentBall.Disable();
        _velocity = Vector3.zero;
        ThrowBall();
    }

    public void SetSniperBall(int length)
    {
        _sniperBallLength = length;
    }

    public void SetMultiBall(int ballsCount)
    {
        _multiBallCount = ballsCount;
    }

    public void SetNormalBall()
    {
        _sniperBallLength = 0;
        _multiBallCount = 0;
    }

    readonly List<Ball> _balls = new List<Ball>();

    /// <summary>
    /// Reuses the first disabled ball; otherwise creates one, registers its collider with the cloth
    /// net so the net reacts to it, and subscribes to its events exactly once.
    /// </summary>
    Ball GetFreeBall()
    {
        Ball ball = null;
        foreach (Ball b in _balls)
            if (!b.IsEnabled)
            {
                ball = b;
                break;
            }
        if (ball == null)
        {
            ball = Instantiate(_ballPrefab);
            _balls.Add(ball);
            ball.transform.SetParent(_ballsParent);
            if (_net != null)
            {
                ClothSphereColliderPair[] spheres = _net.sphereColliders;
                System.Array.Resize(ref spheres, _net.sphereColliders.Length + 1);
                spheres[spheres.Length - 1] = new ClothSphereColliderPair(ball.GetComponent<SphereCollider>());
                // The extended array has to be assigned back for the cloth to use the new
                // collider.
                _net.sphereColliders = spheres;
            }
            ball.Scored += OnBallScored;
            ball.Missed += OnBallMissed;
            ball.Hited += OnBallHited;
        }
        return ball;
    }

    void CreateBall(bool isRandom = true, Vector3 position = new Vector3(), Vector3 aim = new Vector3())
    {
        // Only a tutorial ball may be created while throwing is disabled.
        if (!_isTutorialBall && !IsEnabled)
            return;
        _currentBall = GetFreeBall();
        _currentBall.Enable(_sniperBallLength > 0 || _multiBallCount > 0, _isTutorialBall);
        if (isRandom)
        {
            _currentBall.transform.position = new Vector3(
                VGRandom.Range(_spawnZone.x, _spawnZone.xMax),
                VGRandom.Range(_spawnZone.y, _spawnZone.yMax)
            );
            // Default aim points up and to the left, with x between -2.5 and -2 and y between 3
            // and 3.5.
            _throw = new Vector2(VGRandom.Range(-2.5f, -2), VGRandom.Range(3, 3.5f));
        }
        else
        {
            _currentBall.transform.position = position;
            _throw = aim;
        }
        // Places the ground marker beneath the ball, keeping its own height.
        _groundPoint.position = new Vector3(
            _currentBall.transform.position.x,
            _groundPoint.position.y,
            _currentBall.transform.position.z
        );
        // With 40 and 80: a normal ball (length 0) gives 40, length 1 gives 40, length 2 gives 80,
        // length 3 gives 120 clamped to 80.
        _currentPointsCount = Mathf.Clamp(_sniperBallLength * _pointsCount, _pointsCount, _maxPointsCount);
        for (int i = 0; i < _currentPointsCount; ++i)
        {
            _points[i].gameObject.SetActive(true);
            // Only the tint changes; each marker keeps its own alpha.
            _points[i].Color =
                _sniperBallLength > 0
                    ? new Color(App.SkillBonusColor.r, App.SkillBonusColor.g, App.SkillBonusColor.b, _points[i].Color.a)
                    : new Color(1, 1, 1, _points[i].Color.a);
        }
        _lastPoint.gameObject.SetActive(true);
        _lastPoint.color = _multiBallCount > 0 ? App.SkillBonusColor : _lastPointColor;
        VGUtilites.SetActive(_lastPointText, _multiBallCount > 0);
        _lastPointText.text = _multiBallCount.ToString();
        _groundPoint.gameObject.SetActive(true);
        CalculateThrow();
    }

    void ThrowBall()
    {
        if (_currentBall == null)
            return;
        _currentBall.Throw(_velocity);
        // One ball is already thrown, so count - 1 more follow from the same spot with the same
        // velocity.
        if (_currentBall.IsBonus && _multiBallCount > 0)
            StartCoroutine(ThrowMultiBalls(_multiBallCount - 1, _currentBall.transform.position, _velocity));
        // Only real player throws are reported, not tutorial or forced drops.
        if (BallThrowed != null && IsEnabled && !_isTutorialBall)
            BallThrowed(_currentBall);
        _currentBall = null;
        // All markers are hidden, not only the active count, since the next ball may use fewer.
        for (int i = 0; i < _points.Length; ++i)
            _points[i].gameObject.SetActive(false);
        _lastPoint.gameObject.SetActive(false);
        _groundPoint.gameObject.SetActive(false);
    }

    void CalculateThrow()
    {
        if (_currentBall == null)
            return;
        // Low aims are pushed down: _throw (-2, 1) gives (-3, 1.5), then y -= (2 - 1) * 4, giving
        // (-3, -2.5).
        _velocity = _throw * 1.5f;
        if (_throw.y < 2)
            _velocity.y -= Mathf.Abs(_throw.y - 2) * 4;
        _tempVelocity = _velocity;
        _tempPosition = _currentBall.transform.position;
        _currentBall.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(_throw.y, _throw.x) / Mathf.PI * 180);
        // Runs one step more than the marker count; the extra step places _lastPoint, shifted 0.01
        // along negative z.
        for (int i = 0; i < _currentPointsCount + 1; ++i)
        {
            _tempVelocity += Physics.gravity * Time.fixedDeltaTime;
            RaycastHit hit;
            if (
                Physics.Linecast(_tempPosition, _tempPosition + _tempVelocity * Time.fixedDeltaTime, out hit, _pointsReflectLayer)
            )
            {
                // A bounce keeps 69% speed and adds back 29% of the horizontal speed: (-4, -6) on
                // an upward floor normal becomes (-2.76, 4.14) + (-1.16, 0) = (-3.92, 4.14).
                _tempVelocity = Vector3.Reflect(_tempVelocity * .69f, hit.normal) + new Vector3(_tempVelocity.x * .29f, 0, 0);
                _tempPosition = hit.point;
            }
            if (i == _currentPointsCount)
                _lastPoint.transform.position = _tempPosition - Vector3.forward * .01f;
            else
                _points[i].transform.position = _tempPosition;
            _tempPosition += _tempVelocity * Time.fixedDeltaTime;
        }
    }

    void OnBallScored(Ball ball)
    {
        if (BallScored != null)
            BallScored(ball);
    }

    void OnBallMissed(Ball ball)
    {
        if (BallMissed != null)
            BallMissed(ball);
    }

    void OnBallHited(Ball ball, Collider col, float velocity)
    {
        if (BallHited != null)
            BallHited(ball, col, velocity);
    }

    /// <summary>
    /// Spawns the extra balls one at a time, each after App.MultiBallDelay.
    /// </summary>
    IEnumerator ThrowMultiBalls(int ballsCount, Vector3 pos, Vector3 velocity)
    {
        for (int i = 0; i < ballsCount; ++i)
        {
            yield return new WaitForSeconds(App.MultiBallDelay);
            Ball ball = GetFreeBall();
            ball.Enable(true, false);
            ball.transform.position = pos;
            ball.Throw(velocity);
        }
    }

    /// <summary>
    /// Repeats until the flag is cleared: spawn at (-8, 3) aiming (-2, 3), tween the aim to the
    /// target over 1 s, throw, pause 0.5 s.
    /// </summary>
    IEnumerator ProcessTutorial(Vector3 aim)
    {
        while (_isTutorialBall)
        {
            CreateBall(false, new Vector3(-8, 3), new Vector3(-2, 3));
            _tutorialTween = DOTween.To(() => _throw, value => _throw = value, aim, 1).SetEase(Ease.OutQuad);
            yield return new WaitForSeconds(1);
            ThrowBall();
            yield return new WaitForSeconds(.5f);
        }
    }
}
