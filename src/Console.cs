using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's debug console (not System.Console). Persistent singleton; later copies destroy
/// themselves. Collects the log lines and holds the actions other scripts add, each a Button or a
/// Toggle at _actions/group/name. Hidden at start; the open button shows and hides it.
/// </summary>
public class Console : MonoBehaviour
{
    private const string MainGroup = "Main";

    private static Console _instance;

    [SerializeField] private Button _openButton;
    [SerializeField] private Transform _actions;
    [SerializeField] private Text _logs;

    private readonly Dictionary<string, Transform> _groups = new Dictionary<string, Transform>();
    /// <summary>
    /// The Button or Toggle of each action by "group/name".
    /// </summary>
    private readonly Dictionary<string, Component> _items = new Dictionary<string, Component>();
    private bool _isVisible;

    private void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        _openButton.onClick.AddListener(() => SetVisible(!_isVisible));
        Application.logMessageReceived += OnLogMessageReceived;

        SetVisible(false);
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= OnLogMessageReceived;
    }

    public static bool IsExisting { get { return _instance != null; } }

    public static void AddAction(string name, Action action)
    {
        AddAction(MainGroup, name, action);
    }

    public static void AddAction(string group, string name, Action action)
    {
        Button button = AddItem<Button>(group, name, "Text");
        if (button != null)
        {
            button.onClick.AddListener(() => action());
        }
    }

    /// <summary>
    /// The action becomes a toggle and gets its new state on every change.
    /// </summary>
    public static void AddAction(string group, string name, Action<bool> action)
    {
        Toggle toggle = AddItem<Toggle>(group, name, "Label");
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(isOn => action(isOn));
        }
    }

    public static bool IsActionOn(string group, string name)
    {
        Toggle toggle = GetToggle(group, name);
        return toggle != null && toggle.isOn;
    }

    /// <summary>
    /// A change runs the toggle's action, as a user change does.
    /// </summary>
    public static void SetActionOn(string group, string name, bool isOn)
    {
        Toggle toggle = GetToggle(group, name);
        if (toggle != null)
        {
            toggle.isOn = isOn;
        }
    }

    public static void SetActionsVisible(bool isVisible)
    {
        if (_instance != null)
        {
            _instance._actions.gameObject.SetActive(isVisible);
        }
    }

    public static void SetVisible(bool isVisible)
    {
        if (_instance == null)
        {
            return;
        }

        _instance._isVisible = isVisible;
        _instance._actions.gameObject.SetActive(isVisible);
        _instance._logs.gameObject.SetActive(isVisible);
    }

    public static void ClearLogs()
    {
        if (_instance != null)
        {
            _instance._logs.text = string.Empty;
        }
    }

    /// <summary>
    /// Makes _actions/group/name with a T and a child label Text. Returns null when there is no
    /// console or the action exists already (the first one is kept).
    /// </summary>
    private static T AddItem<T>(string group, string name, string labelName) where T : Component
    {
        string key = group + "/" + name;
        if (_instance == null || _instance._items.ContainsKey(key))
        {
            return null;
        }

        Transform groupTransform;
        if (!_instance._groups.TryGetValue(group, out groupTransform))
        {
            groupTransform = new GameObject(group).transform;
            groupTransform.SetParent(_instance._actions);
            _instance._groups.Add(group, groupTransform);
        }

        GameObject item = new GameObject(name);
        T component = item.AddComponent<T>();

        GameObject label = new GameObject(labelName);
        label.AddComponent<Text>().text = name;
        label.transform.SetParent(item.transform);

        item.transform.SetParent(groupTransform);
        _instance._items.Add(key, component);
        return component;
    }

    private static Toggle GetToggle(string group, string name)
    {
        Component item;
        if (_instance == null || !_instance._items.TryGetValue(group + "/" + name, out item))
        {
            return null;
        }

        return item as Toggle;
    }

    private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        _logs.text = string.IsNullOrEmpty(_logs.text) ? condition : _logs.text + "\n" + condition;
    }
}
