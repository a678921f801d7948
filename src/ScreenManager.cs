using UnityEngine;

/// <summary>
/// Switches the menu screens: hides the current one and shows the next.
/// </summary>
public static class ScreenManager
{
    /// <summary>
    /// The screen shown now. After a scene load it is a destroyed screen, which compares equal to null.
    /// </summary>
    private static BaseScreen _current;

    /// <summary>
    /// The screen shown before the current one; null on the first Show after the Menu scene loads.
    /// </summary>
    public static BaseScreen Last { get; private set; }

    /// <summary>
    /// Shows the screen of type T of the loaded scene, inactive ones included.
    /// </summary>
    public static void Show<T>(object data = null) where T : BaseScreen
    {
        T[] screens = Object.FindObjectsOfType<T>(true);
        if (screens.Length == 0)
        {
            Debug.LogError("No screen " + typeof(T).Name);
            return;
        }

        Show(screens[0], data);
    }

    public static void Show(BaseScreen screen, object data)
    {
        // The current screen hides first: a back button's direction flag is read by both the Hide
        // and the next Show, and the Show clears it.
        if (_current != null && _current != screen)
        {
            _current.Hide();
        }

        Last = _current;
        _current = screen;
        screen.Show(data);
    }
}
