/*
 * Gives each save-data type T its own file-backed store, shared through static members that the
 * language keeps separate for each T. Init must run first: it binds T to a file name, creates or
 * loads the file, lets the data upgrade itself and keeps the result in Cached. Until Init has run,
 * every other method does nothing or returns null. The action-based Save reloads from disk, adds
 * the real time elapsed since the last mark to PlayedTime, applies the caller's changes and writes
 * the data. Each write refreshes Cached and passes the data and written bytes to the optional
 * callback.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class BaseGameData {
    /// <summary>
    /// Whole seconds of play, taken from the real-time clock and added only by the action-based
    /// Save.
    /// </summary>
    public int PlayedTime { get; set; }

    /// <summary>
    /// Init rewrites the file when this returns true. Clear calls it on a fresh instance and
    /// ignores the result.
    /// </summary>
    public abstract bool CheckProperties();
    /// <summary>
    /// Called by the action-based Save after the caller's action and before the data is written.
    /// </summary>
    public abstract void CheckSave();
}

[Serializable]
public abstract class BaseGameData<T> : BaseGameData where T : BaseGameData, new() {
    private static Action<T, byte[]> _onSaveAction;

    /// <summary>
    /// The real-time second from which the next action-based Save counts play time.
    /// </summary>
    private static int _startTime;

    public static bool IsInited { get; private set; }

    public static string FileName { get; private set; }

    public static T Cached { get; private set; }

    /// <summary>
    /// Only the first call takes effect, so a later call with another file name is ignored.
    /// </summary>
    public static void Init(string fileName, Action<T, byte[]> onSaveAction = null) {
        if (IsInited) {
            return;
        }

        IsInited = true;

        FileName = fileName;
        _onSaveAction = onSaveAction;

        _startTime = (int) Time.realtimeSinceStartup;
        if (!GameDataService.IsDataExists(FileName)) {
            GameDataService.SaveData(new T(), FileName);
        }

        // LoadData returns null on a read or format failure, and a default instance is used
        // instead.
        var data = GameDataService.LoadData<T>(FileName);
        if (data == null) {
            //recreate current game model
            data = new T();
        }

        if (data.CheckProperties()) {
            //rewrite if was updates
            GameDataService.SaveData(data, FileName);
        }

        Cached = data;
    }

    public static void Save(Action<T> dataAction) {
        if (!IsInited) {
            return;
        }

        // Works on a fresh copy from disk rather than Cached. Example: mark 100, clock at 160.9
        // adds 60 seconds and moves the mark to 160.
        var data = GameDataService.LoadData<T>(FileName);
        data.PlayedTime += (int) Time.realtimeSinceStartup - _startTime;
        _startTime = (int) Time.realtimeSinceStartup;

        if (dataAction != null) {
            dataAction(data);
        }

        data.CheckSave();

        var bytes = GameDataService.SaveData(data, FileName);
        Cached = data;

        if (_onSaveAction != null) {
            _onSaveAction(data, bytes);
        }
    }

    /// <summary>
    /// Writes the given object as it is, without adding play time or calling CheckSave.
    /// </summary>
    public static void Save(T data) {
        if (!IsInited) {
            return;
        }

        var bytes = GameDataService.SaveData(data, FileName);
        Cached = data;

        if (_onSaveAction != null) {
            _onSaveAction(data, bytes);
        }
    }

    /// <summary>
    /// Each call deserializes a new object from the file.
    /// </summary>
    public static T Load() {
        return IsInited ? GameDataService.LoadData<T>(FileName) : null;
    }

    public static void Clear() {
        if (!IsInited) {
            return;
        }

        // Replaces the stored data with whatever a new T holds, after its property check.
        var data = new T();
        data.CheckProperties();

        var bytes = GameDataService.SaveData(data, FileName);
        Cached = data;

        if (_onSaveAction != null) {
            _onSaveAction(data, bytes);
        }
    }
}
