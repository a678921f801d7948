/*
 * Counts a UI Text from its shown number to a new Value with a DOTween tween, and can pulse the
 * object's scale with each change. The text always reads prefix, then CurrentValue, then postfix.
 * CurrentValue is the number being animated, while _value is the target it moves toward.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Text))]
public class DynamicText : MonoBehaviour {
    public float ChangeTime = 1f;
    public Ease EaseType = Ease.OutExpo;

    public bool IsScaleChange = true;
    public float ScaleChangeTime = 0.5f;
    public float ScaleChangeValue = 1.25f;

    private int _value;
    private Text _text;

    private Vector3 _originScale;
    private Tweener _textTweener;
    private Tweener _transformTweener;

    private string _prefix;
    private string _postfix;

    /// <summary>
    /// Records the starting scale so every pulse grows from it and returns to it.
    /// </summary>
    protected void Awake() {
        _originScale = transform.localScale;
        Clear(_value);
    }

    /// <summary>
    /// Stops running tweens so they no longer update this object after it is destroyed.
    /// </summary>
    protected void OnDestroy() {
        if (_textTweener != null) {
            _textTweener.Kill();
        }
        
        if (_transformTweener != null) {
            _transformTweener.Kill();
        }
    }

    public int Value {
        get { return _value; }
        set {
            _value = value;

            // Jumps any count still running to its end, so the new tween starts from that count's
            // target.
            _textTweener.Complete();
            _textTweener = DOTween.To(() => CurrentValue, v => CurrentValue = v, _value, ChangeTime)
                .SetEase(EaseType)
                .OnUpdate(UpdateText);

            if (!IsScaleChange) {
                return;
            }

            _transformTweener.Complete();
            // Two yoyo loops make the pulse grow and then shrink back. Example: scale 1 goes to
            // 1.25 over 0.5 s and returns to 1 over another 0.5 s.
            _transformTweener = transform.DOScale(_originScale * ScaleChangeValue, ScaleChangeTime)
                .SetLoops(2, LoopType.Yoyo);
        }
    }

    public string Prefix {
        get { return _prefix; }
        set {
            _prefix = value;
            UpdateText();
        }
    }

    public string Postfix {
        get { return _postfix; }
        set {
            _postfix = value;
            UpdateText();
        }
    }

    /// <summary>
    /// Sets the shown number at once, with no animation.
    /// </summary>
    public void Clear(int value = 0) {
        _value = value;
        CurrentValue = _value;
        UpdateText();
    }

    /// <summary>
    /// Fetched on first use. RequireComponent makes sure a Text is present.
    /// </summary>
    private Text Text {
        get {
            if (_text == null) {
                _text = GetComponent<Text>();
            }

            return _text;
        }
    }

    private int CurrentValue { get; set; }

    private void UpdateText() {
        Text.text = _prefix + CurrentValue + _postfix;
    }
}
