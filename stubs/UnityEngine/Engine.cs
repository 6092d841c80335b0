// Stands in for part of Unity's engine: the player loop (frames, lifecycle messages, coroutines, Invoke,
// destroys) and Instantiate's deep clone. Stand-in only: Unity has no such public class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // A field value that knows how to follow a clone (UnityEvent): remap maps objects of the source tree to their copies.
    public interface IStandInClone
    {
        object CloneWith(Func<object, object> remap);
    }

    public static class Engine
    {
        internal const float FrameTime = 1f / 60f;

        public static event Action<float> PhysicsStep;
        public static event Action AfterUpdate;

        private sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string name;
            public float at;
        }

        private static readonly List<GameObject> s_live = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
        private static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static int s_assetScope;
        internal static int s_loading;
        private static bool s_endOfFrame;

        // ---- the frame ----

        public static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            SceneManager.RunPending();
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_started || !mb.m_enableSent || mb.m_destroyed) continue;
                mb.m_started = true;
                Call(mb, "Start");
            }
            // As on a device, the app's start is also a resume: OnApplicationPause(false) after the first Starts.
            if (Time.frameCount == 1) SendPause(false);
            // Unity runs FixedUpdate on its own fixed timestep, zero or more times in a frame;
            // here FixedUpdate runs exactly once per frame while timeScale is above zero, and
            // PhysicsStep is given FrameTime scaled by timeScale.
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                if (PhysicsStep != null) PhysicsStep(FrameTime * Time.timeScale);
            }
            Broadcast("Update");
            foreach (Coroutine co in s_coroutines.ToArray())
                if (!co.m_done && Ready(co, false)) Step(co);
            RunInvokes();
            if (AfterUpdate != null) AfterUpdate();
            Broadcast("LateUpdate");
            s_endOfFrame = true;
            try
            {
                foreach (Coroutine co in s_coroutines.ToArray())
                    if (!co.m_done && Ready(co, true)) Step(co);
                RunDestroys();
            }
            finally { s_endOfFrame = false; }
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
        }

        // Frames for the given seconds of unscaled time.
        public static void RunFor(float seconds)
        {
            // The 0.001 keeps float error from adding a frame: 1 second gives ceil(60 - 0.001) =
            // 60 frames, and 0.5 seconds gives 30.
            int n = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < n; i++) Frame();
        }

        public static IDisposable Assets()
        {
            s_assetScope++;
            return new AssetScope();
        }

        private sealed class AssetScope : IDisposable
        {
            private bool m_closed;
            public void Dispose()
            {
                if (m_closed) return;
                m_closed = true;
                s_assetScope--;
            }
        }

        // Clears every scene object (without messages), scenes, time, input, coroutines and pending calls.
        public static void Reset()
        {
            // Unity has no such call: no OnDisable or OnDestroy is sent, objects are only marked
            // destroyed and dropped, and the cached method lookups, the asset scope count and the
            // PhysicsStep and AfterUpdate subscribers are kept.
            foreach (GameObject go in s_live)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_live.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            s_loading = 0;
            SceneManager.ResetScenes();
            Time.Reset();
            Input.Reset();
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && mb.m_enableSent && !mb.m_destroyed) Call(mb, message);
        }

        // ---- registration and lifecycle ----

        internal static void Register(GameObject go)
        {
            // Objects built inside an Assets() scope stand in for prefab assets: they are kept out
            // of the live list and get no scene, so they receive no lifecycle messages and
            // FindLive never returns them.
            if (s_assetScope > 0) { go.m_isAsset = true; return; }
            s_live.Add(go);
            go.m_scene = SceneManager.TargetScene;
        }

        internal static IEnumerable<GameObject> LiveObjects() { return s_live.ToArray(); }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in s_live.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_components.ToArray())
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static IEnumerable<GameObject> Roots(SceneData scene)
        {
            foreach (GameObject go in s_live.ToArray())
                if (!go.m_destroyed && (object)go.m_transform.m_parent == null && go.m_scene == scene) yield return go;
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.m_gameObject;
            if (go.m_isAsset || s_loading > 0 || !(c is MonoBehaviour mb) || !go.activeInHierarchy) return;
            AwakeAndEnable(mb);
        }

        private static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                s_behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_destroyed && !mb.m_enableSent && mb.m_gameObject.activeInHierarchy)
            {
                mb.m_enableSent = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.m_isAsset || s_loading > 0 || go.m_destroyed) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) Activate(go); else Deactivate(go);
        }

        // Awake (once) and OnEnable for an object that became active, then its active children.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed) AwakeAndEnable(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf) Activate(ch.m_gameObject);
        }

        // OnDisable, and coroutines stopped, for an object that became inactive and its children.
        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                StopCoroutines(mb, co => true);
                if (mb.m_enableSent)
                {
                    mb.m_enableSent = false;
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform ch in go.m_transform.m_children.ToArray()) Deactivate(ch.m_gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.m_awoken || mb.m_destroyed || mb.m_gameObject.m_isAsset || s_loading > 0) return;
            if (mb.m_enabled && !mb.m_enableSent && mb.m_gameObject.activeInHierarchy)
            {
                mb.m_enableSent = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.m_enabled && mb.m_enableSent)
            {
                mb.m_enableSent = false;
                Call(mb, "OnDisable");
            }
        }

        // After a scene build: Awake/OnEnable for everything that is active and not yet awake.
        internal static void AwakeScene(SceneData scene)
        {
            foreach (GameObject go in Roots(scene)) Activate(go);
        }

        // Application.Pause: OnApplicationPause(paused) to every live MonoBehaviour.
        internal static void SendPause(bool paused)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (mb.m_destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), "OnApplicationPause", paused);
                if (m != null) Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { paused } : null);
            }
        }

        // ---- messages by reflection (any visibility, base classes too) ----

        private static MethodInfo[] Methods(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo[] found;
            if (s_methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            found = list.ToArray();
            s_methods[key] = found;
            return found;
        }

        // A one-parameter method that takes value, else a parameterless one.
        private static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; continue; }
                Type pt = ps[0].ParameterType;
                if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) { if (value != null) return m; if (none == null) none = m; }
            }
            return none;
        }

        private static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // A lifecycle message; one that returns IEnumerator (Start) runs as a coroutine.
        private static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            foreach (MethodInfo m in ms)
            {
                if (m.GetParameters().Length != 0) continue;
                object r = Invoke(mb, m, null);
                if (r is IEnumerator e && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) StartCoroutine(mb, e, null);
                return;
            }
        }

        // SendMessage: true when some MonoBehaviour of the active object had the method.
        internal static bool Message(GameObject go, string name, object value)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, value);
                if (m == null) continue;
                any = true;
                object r = Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
                if (r is IEnumerator e && go.activeInHierarchy) StartCoroutine(mb, e, null);
            }
            return any;
        }

        // ---- coroutines ----

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.m_gameObject.m_isAsset || !mb.m_gameObject.activeInHierarchy || mb.m_destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_owner = mb, m_methodName = methodName };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs a coroutine to its next wait; a yielded IEnumerator runs nested.
        private static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count > 0) continue;
                    Finish(co);
                    // A coroutine waiting on this one goes on at once, as in Unity.
                    foreach (Coroutine waiter in s_coroutines.ToArray())
                        if (!waiter.m_done && waiter.m_wait == co) Step(waiter);
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                co.m_waitFrame = Time.frameCount;
                co.m_waitInEnd = s_endOfFrame;
                if (y is WaitForSeconds w) co.m_resumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame) return endOfFrame && (co.m_waitFrame < Time.frameCount || !co.m_waitInEnd);
            if (endOfFrame) return false;
            if (w is Coroutine c) return c.m_done;
            if (w is AsyncOperation op) return op.isDone;
            if (co.m_waitFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_resumeAt;
            return true;
        }

        private static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if ((object)co.m_owner == mb && which(co)) Finish(co);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string name, float time)
        {
            s_invokes.Add(new PendingInvoke { owner = mb, name = name, at = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_invokes.RemoveAll(i => (object)i.owner == mb && (name == null || i.name == name));
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke inv in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(inv) || Time.time < inv.at) continue;
                if (inv.owner.m_destroyed) { s_invokes.Remove(inv); continue; }
                s_invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.name, null);
                if (m == null || m.GetParameters().Length != 0)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
                else
                    Invoke(inv.owner, m, null);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.NegativeInfinity));
        }

        private static void RunDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                foreach (KeyValuePair<Object, float> d in s_destroys) if (d.Value <= Time.time) due.Add(d.Key);
                if (due.Count == 0) return;
                s_destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj) || obj.m_dying) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_destroyed = true;
        }

        private static void Tree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform ch in go.m_transform.m_children) Tree(ch.m_gameObject, into);
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Tree(go, tree);
            foreach (GameObject g in tree) g.m_dying = true;
            if (!go.m_isAsset)
            {
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_enableSent) { mb.m_enableSent = false; Call(mb, "OnDisable"); }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy");
            }
            Transform p = go.m_transform.m_parent;
            if ((object)p != null) p.m_children.Remove(go.m_transform);
            foreach (GameObject g in tree)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components)
                {
                    c.m_destroyed = true;
                    if (c is MonoBehaviour mb) { StopCoroutines(mb, co => true); CancelInvoke(mb, null); }
                }
                s_live.Remove(g);
            }
        }

        private static void DestroyComponent(Component c)
        {
            c.m_dying = true;
            if (c is MonoBehaviour mb && !mb.m_gameObject.m_isAsset)
            {
                if (mb.m_enableSent) { mb.m_enableSent = false; Call(mb, "OnDisable"); }
                if (mb.m_awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
            }
            c.m_destroyed = true;
            c.m_gameObject.m_components.Remove(c);
        }

        // ---- Instantiate ----

        // Without a pose the clone keeps its local values under parent, or the original's world pose at the root.
        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (Object.IsNull(parent)) parent = null;
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component comp) src = comp.m_gameObject;
            if ((object)src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, map);
            Func<object, object> remap = o => RemapRef(o, map);
            foreach (object v in new List<object>(map.Values))
                if (v is Component c && !(c is Transform)) RemapFields(c, map, remap);
            root.name = src.name + "(Clone)";

            List<GameObject> tree = new List<GameObject>();
            Tree(root, tree);
            bool asset = s_assetScope > 0;
            foreach (GameObject g in tree)
            {
                g.m_isAsset = asset;
                if (!asset) s_live.Add(g);
            }
            root.m_scene = asset ? null : SceneManager.TargetScene;

            Transform t = root.m_transform;
            Transform st = src.m_transform;
            if ((object)parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            if (hasPose)
            {
                t.position = pos;
                t.rotation = rot;
            }
            else if ((object)parent == null && (object)st.m_parent != null)
            {
                t.position = st.position;
                t.rotation = st.rotation;
            }

            if (!asset && s_loading == 0) Activate(root);
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : root;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(true);
            go.name = src.name;
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            foreach (Component c in src.m_components)
            {
                if (c.m_destroyed) continue;
                Component copy = (Component)c.ShallowCopy();
                copy.m_dying = false;
                copy.m_gameObject = go;
                if (copy is MonoBehaviour mb)
                {
                    mb.m_awoken = false;
                    mb.m_started = false;
                    mb.m_enableSent = false;
                }
                if (copy is Transform tr)
                {
                    tr.m_parent = null;
                    tr.m_children = new List<Transform>();
                    go.m_transform = tr;
                }
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform ch in src.m_transform.m_children)
            {
                GameObject cg = CopyTree(ch.m_gameObject, map);
                cg.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cg.m_transform);
            }
            return go;
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object);
        }

        private static void RemapFields(object obj, Dictionary<object, object> map, Func<object, object> remap)
        {
            for (Type t = obj.GetType(); t != null && !IsCoreType(t); t = t.BaseType)
            {
                // Every instance field of any visibility is remapped, not only the serialized
                // fields that Unity's Instantiate copies, and the walk stops at the engine base
                // types so their bookkeeping fields are left as ShallowCopy set them.
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) continue;
                    object v = f.GetValue(obj);
                    object nv = RemapValue(v, map, remap);
                    if (!ReferenceEquals(v, nv)) f.SetValue(obj, nv);
                }
            }
        }

        private static object RemapValue(object v, Dictionary<object, object> map, Func<object, object> remap)
        {
            if (v == null || v is string) return v;
            if (v is Object || v is Delegate) return RemapRef(v, map);
            if (v is IStandInClone s) return s.CloneWith(remap);
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType && a.Rank == 1)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map, remap), i);
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(type, src.Count);
                foreach (object e in src) copy.Add(RemapValue(e, map, remap));
                return copy;
            }
            // Any other reference value, such as a plain serializable class, stays shared between
            // original and clone, whereas Unity's Instantiate gives the clone its own copy of
            // serialized data.
            return v;
        }

        private static object RemapRef(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            // Delegates are carried over, and each part bound to an object of the copied tree is
            // rebound to that object's copy; Unity's Instantiate does not copy delegate fields.
            if (v is Delegate d)
            {
                bool changed = false;
                Delegate result = null;
                foreach (Delegate part in d.GetInvocationList())
                {
                    Delegate np = part;
                    if (part.Target != null && map.TryGetValue(part.Target, out mapped))
                    {
                        np = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
                        changed = true;
                    }
                    result = Delegate.Combine(result, np);
                }
                return changed ? result : d;
            }
            return v;
        }
    }
}
