// Stands in for part of Unity's engine: PlayerPrefs, kept in memory and saved as JSON to PlayerPrefs.FilePath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_store = new Store();
        private static string s_path;
        private static bool s_exitHooked;

        // Stand-in: where Save() writes (null = memory only); setting it loads the file if it exists.
        // Like a player quitting, the prefs are also saved when the process exits.
        public static string FilePath
        {
            set
            {
                s_path = value;
                s_store = new Store();
                if (value != null && File.Exists(value))
                    s_store = JsonSerializer.Deserialize<Store>(File.ReadAllText(value)) ?? new Store();
                if (value != null && !s_exitHooked)
                {
                    s_exitHooked = true;
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
                }
            }
        }

        private static void Remove(string key)
        {
            s_store.ints.Remove(key);
            s_store.floats.Remove(key);
            s_store.strings.Remove(key);
        }

        public static void SetInt(string key, int value) { Remove(key); s_store.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); s_store.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); s_store.strings[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return s_store.ints.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return s_store.floats.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return s_store.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return s_store.ints.ContainsKey(key) || s_store.floats.ContainsKey(key) || s_store.strings.ContainsKey(key);
        }
        public static void DeleteKey(string key) { Remove(key); }

        /// <summary>
        /// Without a FilePath nothing is written, so values last only for the process, whereas
        /// Unity always keeps them in its own per-platform store.
        /// </summary>
        public static void Save()
        {
            if (s_path == null) return;
            File.WriteAllText(s_path, JsonSerializer.Serialize(s_store, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
