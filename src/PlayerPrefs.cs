/*
 * Typed wrappers around Unity PlayerPrefs, each bound to one key name given at construction;
 * reading Value returns Default only when the key is missing, and writing stores the value under
 * that key.
 */
using UnityEngine;

public abstract class BasePlayerPref<T>
{
    protected BasePlayerPref(string name, T defaultValue = default(T))
    {
        Name = name;
        Default = defaultValue;
    }

    public string Name { get; private set; }
    public T Default { get; protected set; }
    /// <summary>
    /// True once any value has been written under Name, whatever type it was stored as.
    /// </summary>
    public bool IsExist => PlayerPrefs.HasKey(Name);

    public abstract T Value { get; set; }
}

public class PlayerPrefBool : BasePlayerPref<bool>
{
    public PlayerPrefBool(string name, bool defaultValue = false) : base(name, defaultValue)
    {
    }

    public override bool Value
    {
        // Stored as 1 or 0; any other stored integer reads as false.
        get { return PlayerPrefs.GetInt(Name, Default ? 1 : 0) == 1; }
        set { PlayerPrefs.SetInt(Name, value ? 1 : 0); }
    }
}

public class PlayerPrefFloat : BasePlayerPref<float>
{
    public PlayerPrefFloat(string name, float defaultValue = 0) : base(name, defaultValue)
    {
    }

    public override float Value
    {
        get { return PlayerPrefs.GetFloat(Name, Default); }
        set { PlayerPrefs.SetFloat(Name, value); }
    }
}

public class PlayerPrefInt : BasePlayerPref<int>
{
    public PlayerPrefInt(string name, int defaultValue = 0) : base(name, defaultValue)
    {
    }

    public override int Value
    {
        get { return PlayerPrefs.GetInt(Name, Default); }
        set { PlayerPrefs.SetInt(Name, value); }
    }
}

public class PlayerPrefString : BasePlayerPref<string>
{
    public PlayerPrefString(string name, string defaultValue = null) : base(name, defaultValue)
    {
    }

    public override string Value
    {
        get { return PlayerPrefs.GetString(Name, Default); }
        set { PlayerPrefs.SetString(Name, value); }
    }
}
