/*
 * Sets up a data folder, resets the engine, registers the built scenes and loads "First", then
 * reads commands from standard input, one a line, until "quit", end of input or
 * Engine.QuitRequested. Run splits off the first word and drives the game through Engine: input
 * commands (click, toggle, drag, contact, enter, key) are each followed by Engine.Step, "wait"
 * runs for a given time, and "screen" prints the shown object tree. Argument, format and
 * invalid-operation errors are printed after "! " and the loop goes on; any other exception leaves
 * Main. PlayerPrefs are saved whenever the loop ends.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: starts the game at scene "First" and runs the frame loop from typed commands, one a
/// line (see README). `--data DIR` chooses the data folder (default: ./save).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // A value is taken only when "--data" has a word after it: for {"--data", "d"}, index 0
        // and 0 + 1 < 2 give "d"; a trailing "--data" falls back to "save".
        int dataIndex = Array.IndexOf(args, "--data");
        string dataPath = Path.GetFullPath(dataIndex >= 0 && dataIndex + 1 < args.Length ? args[dataIndex + 1] : "save");
        // Creating an existing folder does nothing, so a second run reuses the same data.
        Directory.CreateDirectory(dataPath);

        Engine.Reset(dataPath);
        // Scenes are registered before LoadScene names "First", and one step follows the load
        // before any command is read.
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("First");
        Engine.Step();

        string line;
        // QuitRequested is tested before each read, so a command that asks to quit stops the loop
        // without consuming another line.
        while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            System.Console.WriteLine("> " + line);
            if (line == "quit")
            {
                break;
            }
            // Bad input reports and continues: "wait x" throws FormatException, "key Nope" throws
            // ArgumentException from Enum.Parse, and "enter Hoop" (no space) throws
            // ArgumentOutOfRangeException, which is an ArgumentException.
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException)
            {
                System.Console.WriteLine("! " + e.Message);
            }
        }
        PlayerPrefs.Save();
        return 0;
    }

    private static void Run(string line)
    {
        // Only the first space splits: "wait 0.5" gives command "wait" and rest "0.5"; a lone word
        // has an empty rest.
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "click":
            case "toggle":
                Press(Find(rest));
                Engine.Step();
                break;
            case "drag":
                // Four numbers, single-space separated, "x0 y0 x1 y1"; the two-argument Vector3
                // leaves z at 0. A double space yields an empty word and a FormatException.
                var numbers = rest.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                Drag(new Vector3(numbers[0], numbers[1]), new Vector3(numbers[2], numbers[3]));
                break;
            case "contact":
            case "enter":
                // The last word is the other collider's tag and everything before it the object
                // path, so paths may hold spaces: "enter Game/Ball Score" gives path "Game/Ball"
                // and tag "Score".
                int last = rest.LastIndexOf(' ');
                var target = Find(rest.Substring(0, last));
                var other = FindCollider(rest.Substring(last + 1), target);
                if (command == "contact")
                {
                    Engine.SendCollision(target, other);
                }
                else
                {
                    Engine.SendTrigger(target, other);
                }
                Engine.Step();
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                Engine.Step();
                break;
            case "screen":
                var builder = new StringBuilder("scene " + Engine.LoadedScene + "\n");
                foreach (var root in Engine.Roots.Where(r => r.activeInHierarchy))
                {
                    Print(root.transform, 0, builder);
                }
                System.Console.Write(builder.ToString());
                break;
            default:
                throw new ArgumentException("unknown command: " + command);
        }
    }

    /// <summary>
    /// Missing and hidden objects are both refused, so commands act only on what the player could
    /// see.
    /// </summary>
    private static GameObject Find(string path)
    {
        var found = Engine.Find(path);
        if (found == null)
        {
            throw new ArgumentException("no object at " + path);
        }
        if (!found.activeInHierarchy)
        {
            throw new ArgumentException(path + " is not shown");
        }
        return found;
    }

    /// <summary>
    /// A click presses a button or flips a toggle, as a finger would; a disabled one ignores it.
    /// </summary>
    private static void Press(GameObject target)
    {
        var toggle = target.GetComponent<Toggle>();
        var button = target.GetComponent<Button>();
        // The toggle is tested first, so an object with both components is flipped, not clicked;
        // setting isOn runs its onValueChanged listeners.
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
        else if (button == null)
        {
            throw new ArgumentException(target.name + " is no button");
        }
        else if (button.interactable)
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>
    /// Presses at the start, moves to the end over a fifth of a second and releases.
    /// </summary>
    private static void Drag(Vector3 from, Vector3 to)
    {
        // Twelve steps in all: one pressed at the start, ten moves at i/10 of the way (from 0,0 to
        // 10,0: x = 1, 2, ... 10), one release at the end.
        const int steps = 10;
        Engine.SetMouse(from, true);
        Engine.Step();
        for (int i = 1; i <= steps; i++)
        {
            Engine.SetMouse(Vector3.Lerp(from, to, (float)i / steps), true);
            Engine.Step();
        }
        Engine.SetMouse(to, false);
        Engine.Step();
    }

    private static Collider FindCollider(string tag, GameObject target)
    {
        // Inactive colliders are searched too, and the first match in root order wins; the
        // target's own collider is skipped.
        foreach (var root in Engine.Roots)
        {
            foreach (var collider in root.GetComponentsInChildren<Collider>(true))
            {
                if (collider.gameObject != target && collider.CompareTag(tag))
                {
                    return collider;
                }
            }
        }
        throw new ArgumentException("no collider tagged " + tag);
    }

    /// <summary>
    /// Prints an active object with what a player would see on it, then its active children.
    /// </summary>
    private static void Print(Transform transform, int depth, StringBuilder builder)
    {
        // Two spaces per level, so a grandchild starts with four spaces.
        builder.Append(' ', depth * 2).Append(transform.name);
        var text = transform.GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            // Newlines are escaped so each object stays on one output line.
            builder.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        }
        var image = transform.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            builder.Append(" [image ").Append(image.sprite.name).Append(']');
        }
        var renderer = transform.GetComponent<MeshRenderer>();
        if (renderer != null && renderer.material.mainTexture != null)
        {
            builder.Append(" [texture ").Append(renderer.material.mainTexture.name).Append(']');
        }
        var audio = transform.GetComponent<AudioSource>();
        if (audio != null && audio.LastPlayed != null)
        {
            builder.Append(" [sound ").Append(audio.LastPlayed.name).Append(']');
        }
        var toggle = transform.GetComponent<Toggle>();
        if (toggle != null)
        {
            builder.Append(toggle.isOn ? " [on]" : " [off]");
        }
        var button = transform.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            builder.Append(" [disabled]");
        }
        builder.Append('\n');
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            // Printing starts only from roots active in the hierarchy, so activeSelf is enough to
            // know a child is shown.
            if (child.gameObject.activeSelf)
            {
                Print(child, depth + 1, builder);
            }
        }
    }
}
