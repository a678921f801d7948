/*
 * Stepper control for an integer held in a min–max range. The prev and next buttons call Prev and
 * Next, which both go through the Value setter. The setter clamps the value, updates button state,
 * the label text and an optional color gradient, then raises ValueChanged. Init records the
 * label's starting color once and runs lazily from Awake or the first Value set, whichever comes
 * first.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class ListField : MonoBehaviour
{
    [SerializeField] private Button _prevButton = null;
    [SerializeField] private Button _nextButton = null;
    [SerializeField] private Text _valueText = null;
    [SerializeField] private bool _loop = false;
    [SerializeField] private int _minValue = 1;
    [SerializeField] private int _maxValue = 10;
    [SerializeField] private string[] _textValues = null;
    [SerializeField] private bool _useColors = false;
    [SerializeField] private Color _minColor = Color.white;
    [SerializeField] private Color _maxColor = Color.white;

    private bool _isInited = false;
    private int _value;
    /// <summary>
    /// Holds the label's original color, which is used whenever the gradient is off.
    /// </summary>
    private Color _color;

    public event Action<int> ValueChanged;

    private void Awake()
    {
        if (_prevButton != null)
            _prevButton.onClick.AddListener(Prev);
        if (_nextButton != null)
            _nextButton.onClick.AddListener(Next);

        Init();
    }

    public int Value
    {
        get
        {
            return _value;
        }
        set
        {
            // Init runs here as well because Value can be set before Awake.
            Init();

            _value = Mathf.Clamp(value, MinValue, MaxValue);
            if (_nextButton != null)
                _nextButton.interactable = IsLoop || _value != _maxValue;
            if (_prevButton != null)
                _prevButton.interactable = IsLoop || _value != _minValue;

            // The index into TextValues counts from MinValue, and values past the end of the array
            // show as plain numbers.
            var textValueId = _value - MinValue;
            TextValue = textValueId < TextValues.Length ? TextValues[textValueId] : _value.ToString();
            _valueText.text = TextValueProcessor != null ? TextValueProcessor(TextValue) : TextValue;

            _valueText.color = IsUseColors
                ? Color.Lerp(_minColor, _maxColor, (float)textValueId / (MaxValue - MinValue))
                : _color;

            // This is raised on every assignment, even when the clamped value is unchanged.
            if (ValueChanged != null)
                ValueChanged(_value);
        }
    }

    public string TextValue { get; private set; }

    public int MinValue
    {
        get
        {
            return _minValue;
        }
        set
        {
            _minValue = value;
            // Changing a bound re-clamps the current value only when it falls outside the new
            // range. Otherwise the label is not refreshed.
            if (Value < _minValue)
                Value = _minValue;
        }
    }

    public int MaxValue
    {
        get
        {
            return _maxValue;
        }
        set
        {
            _maxValue = value;
            if (Value > _maxValue)
                Value = _maxValue;
        }
    }

    public bool IsLoop
    {
        get
        {
            return _loop;
        }
        set
        {
            _loop = value;
        }
    }

    public string[] TextValues
    {
        get
        {
            return _textValues;
        }
        set
        {
            _textValues = value;
        }
    }

    public bool IsUseColors
    {
        get
        {
            return _useColors;
        }
        set
        {
            _useColors = value;
        }
    }

    public Color MinColor
    {
        get
        {
            return _minColor;
        }
        set
        {
            _minColor = value;
        }
    }

    public Color MaxColor
    {
        get
        {
            return _maxColor;
        }
        set
        {
            _maxColor = value;
        }
    }

    public Func<string, string> TextValueProcessor { get; set; }

    public void Next()
    {
        var newValue = Value + 1;
        // Going past the top wraps to MinValue when looping. Otherwise the setter clamps the value
        // back to MaxValue.
        if (newValue > MaxValue && IsLoop)
        {
            newValue = MinValue;
        }
        Value = newValue;
    }

    public void Prev()
    {
        var newValue = Value - 1;
        if (newValue < MinValue && IsLoop)
        {
            newValue = MaxValue;
        }
        Value = newValue;
    }

    private void Init()
    {
        if (_isInited)
            return;

        _isInited = true;
        _color = _valueText.color;
        if (IsUseColors)
            _valueText.color = MinColor;
    }
}
