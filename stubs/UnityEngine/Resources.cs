// Stands in for part of Unity's engine: Resources. Text files are read from Resources.Root; prefabs, sprites and
// clips are registered by the start (stand-in only: Register/RegisterSheet); missing art loads as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Sprite[]> s_sheets = new Dictionary<string, Sprite[]>();
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
        private static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };

        public static string Root { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset) { s_assets[path] = asset; }
        public static void RegisterSheet(string path, Sprite[] sprites) { s_sheets[path] = sprites; }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        private static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (s_assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            Sprite[] sheet;
            if (s_sheets.TryGetValue(path, out sheet) && sheet.Length > 0 && systemTypeInstance.IsInstanceOfType(sheet[0])) return sheet[0];
            string key = systemTypeInstance.FullName + ":" + path;
            if (s_loaded.TryGetValue(key, out asset)) return asset;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = TextFile(path);
                if (file != null) return s_loaded[key] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            if (systemTypeInstance == typeof(Object) || typeof(GameObject).IsAssignableFrom(systemTypeInstance)
                || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                // Unity's Resources.Load returns null for a missing asset without logging; here a
                // missing prefab or component also logs an error.
                Debug.LogError("Resources.Load: no asset registered at \"" + path + "\"");
                return null;
            }
            if (systemTypeInstance.IsAbstract || systemTypeInstance == typeof(TextAsset)) return null;
            // Missing art or sound: a blank object named after the path.
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
            placeholder.name = path;
            return s_loaded[key] = placeholder;
        }

        private static string TextFile(string path)
        {
            foreach (string ext in s_textExtensions)
            {
                string f = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        // A sheet's sprites, else the registered assets of that folder.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            Sprite[] sheet;
            if (s_sheets.TryGetValue(path, out sheet))
                foreach (Sprite s in sheet) if (s is T t) list.Add(t);
            if (list.Count > 0) return list.ToArray();
            Object asset;
            if (s_assets.TryGetValue(path, out asset) && asset is T one) list.Add(one);
            string prefix = path.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, Object> e in s_assets)
                if (e.Key.StartsWith(prefix, StringComparison.Ordinal) && e.Value is T t) list.Add(t);
            return list.ToArray();
        }
    }
}
