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
        private const string ImageExtension = ".png";
        private const string TextExtension = ".txt";
        private const string AudioExtension = ".wav";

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
            // Only the extension for T is tried, so Load<Object> looks only for a .png file,
            // whereas Unity returns an asset of any type found at the path.
            string file = Path.Combine(Root, path) + ExtensionFor(typeof(T));
            return File.Exists(file) ? (T)LoadFile(file, typeof(T)) : null;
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
            foreach (string file in files)
            {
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

        /// <summary>The extension of the type's files (Object: none, as Load is never asked for it).</summary>
        private static string ExtensionFor(Type type)
        {
            if (type == typeof(TextAsset))
            {
                return TextExtension;
            }
            return type == typeof(AudioClip) ? AudioExtension : ImageExtension;
        }

        /// <summary>The file as the asked type; Object gets the file's natural type (an image is a Texture2D).</summary>
        private static Object LoadFile(string file, Type type)
        {
            string extension = Path.GetExtension(file);
            Type assetType;
            if (extension == ImageExtension)
            {
                assetType = type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D);
            }
            else if (extension == TextExtension)
            {
                assetType = typeof(TextAsset);
            }
            else if (extension == AudioExtension)
            {
                assetType = typeof(AudioClip);
            }
            else
            {
                return null;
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
                // The texture gets no pixels because the file's contents are never read, whereas
                // Unity loads the image data.
                asset = new Texture2D();
            }
            else if (assetType == typeof(TextAsset))
            {
                asset = new TextAsset(File.ReadAllText(file));
            }
            else
            {
                // The clip has only a name and no samples; Unity would load the audio data from
                // the file.
                asset = new AudioClip(name);
            }
            asset.name = name;
            _cache[key] = asset;
            return asset;
        }
    }
}
