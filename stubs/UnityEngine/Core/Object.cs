// Stands in for Unity's UnityEngine.Object: names, Unity's null rule, Instantiate, Destroy, DontDestroyOnLoad, FindObjectsOfType.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_objectName = "";
        internal bool m_destroyed;

        public string name
        {
            get { return this is GameObject g ? g.m_name : this is Component c && c.m_gameObject != null ? c.m_gameObject.m_name : m_objectName; }
            set
            {
                if (this is GameObject g)
                    g.m_name = value;
                else if (this is Component c && c.m_gameObject != null)
                    c.m_gameObject.m_name = value;
                else
                    m_objectName = value;
            }
        }

        // Unity's null rule: a destroyed object equals null and is false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => this ? name + " (" + GetType().FullName + ")" : "null";

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, true, position, rotation);
        }

        // Destroyed at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj && !Engine.s_pendingDestroy.Contains(obj))
                Engine.s_pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // The flag is ignored, so this does just what the one-argument form does; Unity
            // refuses to destroy an asset unless the flag is true.
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
                go.transform.root.gameObject.m_dontDestroy = true;
        }

        // Components (or GameObjects) on active objects, enabled or not; never assets.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.s_objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (go is T g)
                    found.Add(g);
                foreach (Component c in go.m_components)
                    if (c is T t && !c.m_destroyed)
                        found.Add(t);
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
    }
}
