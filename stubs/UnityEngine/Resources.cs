// Part of the stand-in for the Unity engine (not rebuilt): Resources.Load from a folder on disk, TextAsset, AssetBundle, WWW.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".lua", ".html", ".htm", ".yaml", ".fnt" };

        /// <summary>The resources folder: $UNITY_RESOURCES, else Assets/Resources under the working directory.</summary>
        public static string root
        {
            get { return Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources"); }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Text files give a TextAsset read fresh from disk. Art is not shipped: Sprite, Texture2D and AudioClip give
        // a blank placeholder. Prefabs and scenes are not written, so anything else is null, as for a missing asset.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = name, texture = new Texture2D(1, 1) { name = name } };
            if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture)) return new Texture2D(1, 1) { name = name };
            if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = name };
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = FindText(path);
            return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = name };
        }

        static string FindText(string path)
        {
            string full = Path.Combine(root, path.Replace('\\', '/').TrimStart('/'));
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string loose = null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0) continue;
                string stem = Path.GetFileNameWithoutExtension(file);
                if (stem == name) return file;
                if (loose == null && string.Equals(stem, name, StringComparison.OrdinalIgnoreCase)) loose = file;
            }
            return loose;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] mBytes;
        internal TextAsset(byte[] bytes) { mBytes = bytes; }
        // Decoded as UTF-8 without the byte order mark.
        public string text
        {
            get
            {
                int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    // Unity bundles cannot be read here: an existing file opens as an empty bundle, a missing one gives null.
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return new AssetBundle { name = Path.GetFileName(path) };
        }
        public Object LoadAsset(string name) { return null; }
        public Object LoadAsset(string name, Type type) { return null; }
        public Object[] LoadAllAssets(Type type) { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // Reads file:// URLs (and plain paths) at once; other addresses are not reached by the stand-in and end with an error.
    public class WWW : IDisposable
    {
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url.Contains("://") ? null : url;
            if (path == null) error = "Cannot connect to destination host (the stand-in engine reaches no network): " + url;
            else if (!File.Exists(path)) error = "File not found: " + path;
            else bytes = File.ReadAllBytes(path);
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(1, 1);
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
    }
}
