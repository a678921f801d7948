using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The author's small helpers; the ones called on values are extension methods.
/// </summary>
public static class VGUtilites
{
    public static string ToFormat(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    /// <summary>
    /// Shows or hides the component's game object; does nothing for a null or destroyed component.
    /// </summary>
    public static void SetActive(this Component component, bool value)
    {
        if (component == null)
        {
            return;
        }
        component.gameObject.SetActive(value);
    }

    /// <summary>
    /// Calls the action after the given seconds of game time, in a coroutine of the owner (so it is
    /// dropped if the owner is deactivated or destroyed first). Zero seconds means the next frame.
    /// </summary>
    public static void Delay(MonoBehaviour owner, float seconds, Action action)
    {
        owner.StartCoroutine(DelayRoutine(seconds, action));
    }

    private static IEnumerator DelayRoutine(float seconds, Action action)
    {
        if (seconds > 0f)
        {
            yield return new WaitForSeconds(seconds);
        }
        else
        {
            yield return null;
        }
        action();
    }

    public static string GetSystemInfo()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine("Device: " + SystemInfo.deviceModel);
        builder.AppendLine("OS: " + SystemInfo.operatingSystem);
        builder.AppendLine("Processor: " + SystemInfo.processorType + " x" + SystemInfo.processorCount);
        builder.AppendLine("Memory: " + SystemInfo.systemMemorySize + " MB");
        builder.AppendLine("Graphics: " + SystemInfo.graphicsDeviceName + ", " + SystemInfo.graphicsMemorySize + " MB");
        builder.Append("Screen: " + Screen.width + "x" + Screen.height);
        return builder.ToString();
    }

    /// <summary>
    /// The nearest multiple of step; halves go away from zero (15 to 20 with step 10).
    /// </summary>
    public static int RoundTo(this int value, int step)
    {
        if (step == 0)
        {
            return value;
        }
        return (int)Math.Round((double)value / step, MidpointRounding.AwayFromZero) * step;
    }

    /// <summary>
    /// Wraps the text in a rich-text colour tag: &lt;color=#RRGGBBAA&gt;text&lt;/color&gt;.
    /// </summary>
    public static string ToColor(this string text, Color color)
    {
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}{3:X2}>{4}</color>",
            ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a), text);
    }

    private static int ToByte(float channel)
    {
        return (int)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
    }

    public static string JoinToString<T>(this IEnumerable<T> source, string separator)
    {
        return string.Join(separator, source);
    }

    public static void SetColorA(this Graphic graphic, float alpha)
    {
        Color color = graphic.color;
        graphic.color = new Color(color.r, color.g, color.b, alpha);
    }

    public static void SetLocalScale(this Transform transform, float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
