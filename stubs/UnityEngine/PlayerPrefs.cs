// Stand-in for the Unity engine's PlayerPrefs: a key-value store in memory, written by Save() to playerprefs.json in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        internal const string FileName = "playerprefs.json";

        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();

        public static bool HasKey(string key)
        {
            return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            store.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return store.ints.GetValueOrDefault(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(store.ints, key, value);
        }

        public static float GetFloat(string key)
        {
            return store.floats.GetValueOrDefault(key, 0f);
        }

        public static void SetFloat(string key, float value)
        {
            Set(store.floats, key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return store.strings.GetValueOrDefault(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(store.strings, key, value);
        }

        // A key holds one type at a time: setting it drops a value of another type.
        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            DeleteKey(key);
            values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
        }

        // Every key with its value as text, sorted by key (for the host's `prefs` listing).
        internal static SortedDictionary<string, string> Snapshot()
        {
            var result = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, int> kv in store.ints)
            {
                result[kv.Key] = kv.Value.ToString(CultureInfo.InvariantCulture);
            }
            foreach (KeyValuePair<string, float> kv in store.floats)
            {
                result[kv.Key] = kv.Value.ToString(CultureInfo.InvariantCulture);
            }
            foreach (KeyValuePair<string, string> kv in store.strings)
            {
                result[kv.Key] = kv.Value;
            }
            return result;
        }

        internal static void Clear()
        {
            store = new Store();
        }

        // Reads the saved store back from a persistentDataPath (or starts empty when it has none).
        internal static void Load(string folder)
        {
            string path = Path.Combine(folder, FileName);
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }
    }
}
