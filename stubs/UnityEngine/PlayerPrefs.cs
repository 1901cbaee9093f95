// Stand-in for the Unity engine: PlayerPrefs, kept in memory and in one JSON file
// (PlayerPrefs.json) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FILE_NAME = "PlayerPrefs.json";

        // The file's shape: one map per value type; a key is in one map only.
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        private static readonly object s_Lock = new object();
        private static Store s_Store;
        private static string s_LoadedFrom;

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (s_Lock)
            {
                string value;
                return Current().strings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (s_Lock)
            {
                int value;
                return Current().ints.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (s_Lock)
            {
                float value;
                return Current().floats.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void SetString(string key, string value)
        {
            lock (s_Lock)
            {
                Store store = Current();
                RemoveKey(store, key);
                store.strings[key] = value ?? "";
                Write(store);
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (s_Lock)
            {
                Store store = Current();
                RemoveKey(store, key);
                store.ints[key] = value;
                Write(store);
            }
        }

        public static void SetFloat(string key, float value)
        {
            lock (s_Lock)
            {
                Store store = Current();
                RemoveKey(store, key);
                store.floats[key] = value;
                Write(store);
            }
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                Store store = Current();
                return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Store store = Current();
                if (RemoveKey(store, key))
                    Write(store);
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Store store = Current();
                store.ints.Clear();
                store.floats.Clear();
                store.strings.Clear();
                Write(store);
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Write(Current());
            }
        }

        private static bool RemoveKey(Store store, string key)
        {
            bool removed = store.ints.Remove(key);
            removed |= store.floats.Remove(key);
            removed |= store.strings.Remove(key);
            return removed;
        }

        // Loads lazily, and again whenever Application.persistentDataPath has changed.
        private static Store Current()
        {
            string path = FilePath();
            if (s_Store == null || s_LoadedFrom != path)
            {
                s_Store = Read(path);
                s_LoadedFrom = path;
            }
            return s_Store;
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, FILE_NAME);
        }

        private static Store Read(string path)
        {
            if (!File.Exists(path))
                return new Store();
            try
            {
                Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), s_JsonOptions);
                if (store == null)
                    return new Store();
                store.ints = store.ints ?? new Dictionary<string, int>();
                store.floats = store.floats ?? new Dictionary<string, float>();
                store.strings = store.strings ?? new Dictionary<string, string>();
                return store;
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: unreadable " + path + " (" + e.Message + "); starting empty.");
                return new Store();
            }
        }

        private static void Write(Store store)
        {
            string path = FilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(store, s_JsonOptions));
            File.Move(temp, path, true);
            s_LoadedFrom = path;
        }
    }
}
