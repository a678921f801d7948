// Stand-in for UnityEngine's Input (no engine here): mouse and keys fed by the host through Engine.SetMouse/PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        private static bool _mousePressed;
        private static bool _mouseDown;
        private static bool _mouseUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            // Only the left button (0) is tracked, so other buttons always give false here, while
            // Unity also reports the right (1) and middle (2) buttons.
            return button == 0 && _mousePressed;
        }

        /// <summary>True during the frame after the host pressed the button.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }

        internal static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !_mousePressed)
            {
                _mouseDown = true;
            }
            else if (!pressed && _mousePressed)
            {
                _mouseUp = true;
            }
            _mousePressed = pressed;
        }

        internal static void PressKey(KeyCode key)
        {
            _keysDown.Add(key);
        }

        /// <summary>Edges last one frame.</summary>
        internal static void EndFrame()
        {
            _mouseDown = false;
            _mouseUp = false;
            _keysDown.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            _mousePressed = false;
            mousePosition = Vector3.zero;
        }
    }
}
