/*
 * Stores objects as files under the app's persistent data folder. An object is written with
 * BinaryFormatter, converted to base64, encoded as UTF-8 and then byte-reversed. Deserialize
 * undoes these steps in the opposite order. SaveData and LoadData add file access around the
 * conversions. Errors are logged and turned into a null or false result rather than thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;

public static class GameDataService {
    /// <summary>
    /// One formatter is shared by every call.
    /// </summary>
    private static readonly BinaryFormatter _formatter = new BinaryFormatter();
    private static bool _wasSerialize;

    public static byte[] Serialize<T>(T data) where T : class {
        if (data == null) {
            return null;
        }

        using (var memory = new MemoryStream()) {
            try {
                _formatter.Serialize(memory, data);
                _wasSerialize = true;

                // Copies the whole stream from its start into a byte array.
                byte[] bytes = new byte[memory.Length];
                memory.Position = 0;
                memory.Read(bytes, 0, bytes.Length);

                string base64String = Convert.ToBase64String(bytes);
                bytes = Encoding.UTF8.GetBytes(base64String);

                // Because the bytes are reversed, the file does not read as plain base64. For
                // example, encoded text "abc" is stored as "cba".
                Array.Reverse(bytes);

                return bytes;
            }
            catch (Exception e) {
                Debug.LogException(e);
                return null;
            }
        }
    }

    public static T Deserialize<T>(byte[] bytes) where T : class {
        if (bytes == null || bytes.Length == 0) {
            return null;
        }

        using (var memory = new MemoryStream()) {
            try {
                // Reverses the caller's array in place before the bytes are decoded.
                Array.Reverse(bytes);

                string base64String = Encoding.UTF8.GetString(bytes);
                bytes = Convert.FromBase64String(base64String);

                memory.Write(bytes, 0, bytes.Length);
                memory.Position = 0;

                // If the stored object is not a T, the result is null rather than an exception.
                var data = _formatter.Deserialize(memory) as T;
                if (!_wasSerialize) {
                    Serialize(data);
                }

                return data;
            }
            catch (Exception e) {
                Debug.LogException(e);
                return null;
            }
        }
    }

    /// <summary>
    /// Returns the bytes that were written, or null if nothing was written. FileMode.Create
    /// replaces an existing file.
    /// </summary>
    public static byte[] SaveData<T>(T data, string filename) where T : class {
        byte[] bytes = Serialize(data);

        if (bytes == null) {
            return null;
        }

        using (var fileStream = new FileStream(GetSavePath(filename), FileMode.Create)) {
            try {
                fileStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e) {
                Debug.LogException(e);
                return null;
            }
        }

        return bytes;
    }

    /// <summary>
    /// Returns null when the file is missing, unreadable or fails to deserialize.
    /// </summary>
    public static T LoadData<T>(string filename) where T : class {
        if (!IsDataExists(filename)) {
            return null;
        }

        using (var fileStream = new FileStream(GetSavePath(filename), FileMode.Open)) {
            try {
                var bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                return Deserialize<T>(bytes);
            }
            catch (Exception e) {
                Debug.LogException(e);
                return null;
            }
        }
    }

    /// <summary>
    /// Returns false when the file does not exist or cannot be deleted.
    /// </summary>
    public static bool DeleteData(string filename) {
        if (!IsDataExists(filename)) {
            return false;
        }

        try {
            File.Delete(GetSavePath(filename));
        }
        catch (Exception e) {
            Debug.LogException(e);
            return false;
        }

        return true;
    }

    public static bool IsDataExists(string filename) {
        return File.Exists(GetSavePath(filename));
    }

    private static string GetSavePath(string name) {
        return Path.Combine(Application.persistentDataPath, name);
    }
}
