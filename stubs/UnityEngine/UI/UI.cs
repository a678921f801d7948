// Stand-in for UnityEngine.UI (no canvas or renderer here): Graphic, Text, Image, Selectable, Button, Toggle, ScrollRect keep their state; the host clicks by invoking the events.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        /// <summary>Runtime listeners only: Instantiate does not copy them (as in Unity).</summary>
        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool _isOn;
        private ToggleEvent _onValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                _onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private float _horizontalNormalizedPosition;

        public RectTransform content
        {
            get { return _content; }
        }

        public float horizontalNormalizedPosition
        {
            get { return _horizontalNormalizedPosition; }
            // This stub only stores the value, clamped to 0..1, and moves no content; Unity's
            // ScrollRect works the value out from the content position and its setter moves the
            // content.
            set { _horizontalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }
}
