// Stands in for part of Unity's engine: GameObject (components, active state, tags, layers, Find, messages).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal SceneData m_scene;
        private string m_tag = "Untagged";
        private int m_layer;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            AttachTransform(rect ? new RectTransform() : new Transform());
            Engine.Register(this);
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        // A bare object for Instantiate: not registered, no transform yet.
        internal GameObject(bool raw) { }

        internal void AttachTransform(Transform t)
        {
            t.m_gameObject = this;
            m_transform = t;
            m_components.Add(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf) return false;
                Transform p = m_transform.m_parent;
                return (object)p == null || p.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        /// <summary>
        /// Any string is stored as the tag in this stub; Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        /// <summary>
        /// Any int is stored as the layer in this stub; Unity rejects a value outside 0 to 31 with
        /// an error and keeps the old layer.
        /// </summary>
        public int layer { get { return m_layer; } set { m_layer = value; } }

        internal SceneData SceneOf
        {
            get
            {
                Transform t = m_transform;
                while ((object)t.m_parent != null) t = t.m_parent;
                return t.m_gameObject.m_scene;
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                if (m_transform is RectTransform) return m_transform;
                RectTransform rt = new RectTransform();
                m_transform.MoveTo(rt);
                m_components[m_components.IndexOf(m_transform)] = rt;
                rt.m_gameObject = this;
                m_transform = rt;
                return rt;
            }
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type named by each RequireComponent is added in this stub; Unity
                // also adds the second and third types the attribute can name.
                Type req = ((RequireComponent)a).m_Type0;
                if (req != null && !req.IsAbstract && !req.IsInterface && GetComponent(req) == null) AddComponent(req);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(l, false, true, false); return l.ToArray(); }

        // In children: depth first from this object, active objects only unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> l = new List<T>();
            Collect(l, true, includeInactive, true);
            return l.Count > 0 ? l[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { List<T> l = new List<T>(); Collect(l, true, includeInactive, false); return l.ToArray(); }

        private void Collect<T>(List<T> into, bool children, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T t) { into.Add(t); if (firstOnly) return; }
            if (!children) return;
            foreach (Transform ch in m_transform.m_children)
            {
                ch.m_gameObject.Collect(into, true, includeInactive, firstOnly);
                if (firstOnly && into.Count > 0) return;
            }
        }

        // Messages: matching methods (any visibility, 0 or 1 parameter) on every MonoBehaviour of an active object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Find: active live objects only; "a/b" is a path from a root.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Engine.LiveObjects())
                {
                    if ((object)go.m_transform.m_parent != null || go.name != first || !go.activeInHierarchy) continue;
                    if (slash < 0) return go;
                    Transform t = go.m_transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
