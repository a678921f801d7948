// Stand-in for UnityEngine's Resources (no asset database here): reads <AppContext.BaseDirectory>/Resources; png -> Texture2D/Sprite, text -> TextAsset, wav -> AudioClip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        private static readonly string[] ImageExtensions = { ".png", ".jpg" };
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        private static readonly string[] AudioExtensions = { ".wav", ".ogg", ".mp3" };

        /// <summary>Loaded assets by file and type, so the same asset is returned each time.</summary>
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static void Clear()
        {
            _cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        private static Object Load(string path, Type type)
        {
            string basePath = Path.Combine(Root, path.TrimEnd('/'));
            foreach (string extension in ExtensionsFor(type))
            {
                if (File.Exists(basePath + extension))
                {
                    Object asset = LoadFile(basePath + extension, type);
                    if (asset != null)
                    {
                        return asset;
                    }
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object asset in LoadAll(path, typeof(T)))
            {
                result.Add((T)asset);
            }
            return result.ToArray();
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        /// <summary>Every asset of the type in the folder and its subfolders, ordered by path.</summary>
        private static Object[] LoadAll(string path, Type type)
        {
            List<Object> result = new List<Object>();
            string folder = Path.Combine(Root, path.TrimEnd('/'));
            if (!Directory.Exists(folder))
            {
                return result.ToArray();
            }
            List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            List<string> extensions = new List<string>(ExtensionsFor(type));
            foreach (string file in files)
            {
                if (!extensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                {
                    continue;
                }
                Object asset = LoadFile(file, type);
                if (asset != null)
                {
                    result.Add(asset);
                }
            }
            return result.ToArray();
        }

        /// <summary>Nothing to unload: assets are small and cached until Engine.Reset.</summary>
        public static void UnloadUnusedAssets()
        {
        }

        private static IEnumerable<string> ExtensionsFor(Type type)
        {
            List<string> extensions = new List<string>();
            if (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite))
            {
                extensions.AddRange(ImageExtensions);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                extensions.AddRange(TextExtensions);
            }
            if (type.IsAssignableFrom(typeof(AudioClip)))
            {
                extensions.AddRange(AudioExtensions);
            }
            return extensions;
        }

        /// <summary>The file as the asked type; Object gets the file's natural type (an image is a Texture2D).</summary>
        private static Object LoadFile(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            Type assetType;
            if (Array.IndexOf(ImageExtensions, extension) >= 0)
            {
                assetType = type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D);
            }
            else if (Array.IndexOf(TextExtensions, extension) >= 0)
            {
                assetType = typeof(TextAsset);
            }
            else
            {
                assetType = typeof(AudioClip);
            }
            if (!type.IsAssignableFrom(assetType))
            {
                return null;
            }

            string key = assetType.Name + "|" + file;
            Object asset;
            if (_cache.TryGetValue(key, out asset))
            {
                return asset;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            if (assetType == typeof(Sprite))
            {
                asset = new Sprite();
            }
            else if (assetType == typeof(Texture2D))
            {
                asset = new Texture2D();
            }
            else if (assetType == typeof(TextAsset))
            {
                asset = new TextAsset(File.ReadAllText(file));
            }
            else
            {
                asset = new AudioClip(name);
            }
            asset.name = name;
            _cache[key] = asset;
            return asset;
        }
    }
}
