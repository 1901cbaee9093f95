// Stand-in for the Unity engine: Resources.Load reads the files under the build's Resources folder
// (src/Resources copied to the output) as TextAssets, JSON files of ScriptableObject types through
// JsonUtility, and returns the objects the host registered under a path (prefabs, clips).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }

        public override string ToString() { return m_Text; }
    }

    public class AssetBundle : Object
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        private static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

        /// <summary>The folder the files are read from (the build output's Resources folder).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Stand-in only: the host registers an asset (a prefab made with Engine.Prefab,
        /// an AudioClip...) under a Resources path.</summary>
        public static void Register(string path, Object asset)
        {
            s_Registered[path] = asset;
        }

        internal static void ClearRegistry()
        {
            s_Registered.Clear();
            s_Loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_Registered.TryGetValue(path, out Object registered) && !Object.IsNull(registered))
            {
                if (systemTypeInstance.IsInstanceOfType(registered)) return registered;
                if (registered is GameObject prefab && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return prefab.GetComponent(systemTypeInstance);
                }
                return null;
            }

            if (s_Loaded.TryGetValue((path, systemTypeInstance), out Object loaded) && !Object.IsNull(loaded)) return loaded;

            string file = FindFile(path);
            if (file == null) return null;
            string text = File.ReadAllText(file);
            Object asset = null;
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(ScriptableObject))
            {
                asset = (Object)JsonUtility.FromJson(text, systemTypeInstance);
            }
            else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = new TextAsset(text);
            }
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            s_Loaded[(path, systemTypeInstance)] = asset;
            return asset;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<(string, Type), Object>>(s_Loaded))
            {
                if (ReferenceEquals(pair.Value, assetToUnload)) s_Loaded.Remove(pair.Key);
            }
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(Root, path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            string name = Path.GetFileName(full);
            foreach (string candidate in Directory.GetFiles(folder))
            {
                if (Path.GetFileNameWithoutExtension(candidate) == name) return candidate;
            }
            return null;
        }
    }
}
