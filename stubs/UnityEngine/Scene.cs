// Stands in for part of Unity's engine: UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode).
// Scenes are registered by the start as build actions (stand-in only: SceneManager.Register).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        public readonly string name;
        public readonly int buildIndex;
        public bool loaded;

        public SceneData(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public struct Scene
    {
        internal readonly SceneData m_data;
        internal Scene(SceneData data) { m_data = data; }

        public string name { get { return m_data == null ? null : m_data.name; } }
        public GameObject[] GetRootGameObjects()
        {
            return m_data == null ? new GameObject[0] : new List<GameObject>(Engine.Roots(m_data)).ToArray();
        }
    }

    public static class SceneManager
    {
        private sealed class Entry
        {
            public string name;
            public Action build;
        }

        private static readonly SortedDictionary<int, Entry> s_registered = new SortedDictionary<int, Entry>();
        private static readonly List<SceneData> s_scenes = new List<SceneData>();
        private static readonly List<KeyValuePair<AsyncOperation, Action>> s_pending = new List<KeyValuePair<AsyncOperation, Action>>();
        private static SceneData s_active;
        private static SceneData s_target;
        internal static readonly SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad", -1) { loaded = true };

        // Stand-in: the start registers what building a scene means (creating its objects).
        public static void Register(int buildIndex, string name, Action build)
        {
            s_registered[buildIndex] = new Entry { name = name, build = build };
        }

        private static void EnsureMain()
        {
            if (s_active != null) return;
            Entry e;
            SceneData main = new SceneData(s_registered.TryGetValue(0, out e) ? e.name : "main", 0) { loaded = true };
            s_scenes.Add(main);
            s_active = main;
        }

        // Where new objects go: the scene being built, else the active scene.
        internal static SceneData TargetScene
        {
            get
            {
                if (s_target != null) return s_target;
                EnsureMain();
                return s_active;
            }
        }

        internal static void ResetScenes()
        {
            s_scenes.Clear();
            s_pending.Clear();
            s_active = null;
            s_target = null;
        }

        public static int sceneCount { get { EnsureMain(); return s_scenes.Count; } }
        public static Scene GetSceneAt(int index) { EnsureMain(); return new Scene(s_scenes[index]); }
        public static Scene GetActiveScene() { EnsureMain(); return new Scene(s_active); }
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.m_data == null || !scene.m_data.loaded || !s_scenes.Contains(scene.m_data)) return false;
            s_active = scene.m_data;
            return true;
        }
        public static Scene GetSceneByName(string name)
        {
            EnsureMain();
            foreach (SceneData s in s_scenes) if (s.name == name) return new Scene(s);
            return new Scene(null);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Unity completes a LoadScene call in the next frame, but this stub builds the scene
            // before the call returns, so the scene's objects already exist when it returns.
            LoadScene(sceneBuildIndex, mode, sceneBuildIndex.ToString());
        }

        // Builds the scene at once: its objects get Awake/OnEnable after the whole build, Start before their first Update.
        private static void LoadScene(int index, LoadSceneMode mode, string what)
        {
            Entry e;
            if (!s_registered.TryGetValue(index, out e))
            {
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            EnsureMain();
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in s_scenes.ToArray()) Unload(s);
                s_scenes.Clear();
            }
            SceneData scene = new SceneData(e.name, index);
            s_scenes.Add(scene);
            if (mode == LoadSceneMode.Single) s_active = scene;
            SceneData before = s_target;
            s_target = scene;
            Engine.s_loading++;
            try
            {
                if (e.build != null) e.build();
            }
            finally
            {
                Engine.s_loading--;
                s_target = before;
            }
            scene.loaded = true;
            if (Engine.s_loading == 0) Engine.AwakeScene(scene);
        }

        // Async: done at the start of the next frame (held at progress 0.9 while allowSceneActivation is false).
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = -1;
            foreach (KeyValuePair<int, Entry> e in s_registered) if (e.Value.name == sceneName) { index = e.Key; break; }
            return Queue(() => LoadScene(index, LoadSceneMode.Single, sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            SceneData data = s_scenes.Find(s => s.buildIndex == sceneBuildIndex);
            if (data == null || s_scenes.Count < 2) return null;
            return Queue(() =>
            {
                if (!s_scenes.Contains(data)) return;
                Unload(data);
                s_scenes.Remove(data);
                if (s_active == data) s_active = s_scenes[0];
            });
        }

        private static AsyncOperation Queue(Action run)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_progress = 0.9f;
            s_pending.Add(new KeyValuePair<AsyncOperation, Action>(op, run));
            return op;
        }

        private static void Unload(SceneData scene)
        {
            scene.loaded = false;
            foreach (GameObject go in new List<GameObject>(Engine.Roots(scene))) Engine.DestroyNow(go);
        }

        // Called by Engine.Frame at the start of each frame.
        internal static void RunPending()
        {
            foreach (KeyValuePair<AsyncOperation, Action> p in s_pending.ToArray())
            {
                if (!p.Key.allowSceneActivation) continue;
                s_pending.Remove(p);
                p.Value();
                p.Key.Complete();
            }
        }
    }
}
