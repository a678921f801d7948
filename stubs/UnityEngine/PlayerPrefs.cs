// Stand-in for UnityEngine's PlayerPrefs (no registry here): key/values kept in <persistentDataPath>/PlayerPrefs.txt.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// File format, one entry a line: type letter (i, f, s), a tab, the key, a tab, the value.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt"); }
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value ?? string.Empty;
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in _values)
            {
                string type;
                string value;
                if (pair.Value is int)
                {
                    type = "i";
                    value = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (pair.Value is float)
                {
                    type = "f";
                    value = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "s";
                    value = (string)pair.Value;
                }
                text.Append(type).Append('\t').Append(pair.Key).Append('\t').Append(value).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, text.ToString());
        }

        /// <summary>Forgets what is in memory and reads the file (Engine.Reset).</summary>
        internal static void Load()
        {
            _values.Clear();
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                // A key or string value holding a tab or a newline breaks its line, so it is
                // skipped or read back cut short. Unity's PlayerPrefs keeps any string.
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = parts[1];
                string value = parts[2];
                switch (parts[0])
                {
                    case "i":
                        _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        _values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        _values[key] = value;
                        break;
                }
            }
        }
    }
}
