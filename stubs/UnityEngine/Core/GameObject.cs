// Stands in for Unity's UnityEngine.GameObject: components, active state, tags, layers, Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal string m_name;
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal bool m_dontDestroy;

        /// <summary>
        /// Any int is kept as the layer here, whereas Unity rejects a layer outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_name = name;
            m_isAsset = Engine.s_assetDepth > 0;
            // Each object here starts with a RectTransform, whereas Unity gives a new GameObject a
            // plain Transform.
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!m_isAsset)
                Engine.s_objects.Add(this);
            Engine.s_buildList?.Add(this);
        }

        public Transform transform => m_transform;

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy => m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t && !c.m_destroyed)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, true);
            return found.ToArray();
        }

        // The object searched from always counts, as in Unity; below it, inactive objects are skipped.
        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found, bool root = false)
        {
            if (!includeInactive && !root && !go.m_activeSelf)
                return;
            foreach (Component c in go.m_components)
                if (c is T t && !c.m_destroyed)
                    found.Add(t);
            foreach (Transform child in go.m_transform.m_children)
                Collect(child.m_gameObject, includeInactive, found);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
                return m_transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && Engine.s_defer == 0 && !m_isAsset && activeInHierarchy)
                Engine.AwakeBehaviour(mb);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb && !m_isAsset)
                Engine.s_behaviours.Add(mb);
        }

        // Active objects only; "a/b" looks for b under a.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.s_objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int cut = path.IndexOf('/');
                    if (go.m_transform.m_parent == null && go.m_name == path.Substring(0, cut))
                    {
                        Transform t = go.m_transform.Find(path.Substring(cut + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                }
                else if (go.m_name == name)
                    return go;
            }
            return null;
        }

        // For the stand-in's physics: calls the named Unity message (public or private, one parameter or none) on every enabled MonoBehaviour here.
        internal void Broadcast(string message, object arg)
        {
            foreach (Component c in m_components.ToArray())
            {
                // Disabled behaviours are skipped here, whereas Unity also sends collision and
                // trigger messages to disabled MonoBehaviours.
                if (!(c is MonoBehaviour mb) || c.m_destroyed || !mb.enabled)
                    continue;
                MethodInfo m = Engine.FindMessage(mb.GetType(), message, arg?.GetType());
                if (m != null)
                    Engine.Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
        }
    }
}
