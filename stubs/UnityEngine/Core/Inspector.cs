// Stand-in plumbing, not Unity API: what Unity's serializer does for scenes and prefabs (inspector fields) and for Instantiate (field copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Inspector
    {
        // Each still-null public field: a UnityEvent gets a new event; a GameObject or Component gets a new child named after
        // the field, unless the object or a parent already holds that component, or (scenes only) a root object does.
        internal static void Fill(List<GameObject> made, bool scene)
        {
            for (int i = 0; i < made.Count; i++)
                foreach (Component c in made[i].m_components.ToArray())
                    if (!(c is Transform))
                        FillFields(c, scene);
        }

        /// <summary>
        /// Unity's own serializer leaves an unassigned GameObject or Component field null; this
        /// stub instead points it at a found component or a new child object.
        /// </summary>
        private static void FillFields(Component owner, bool scene)
        {
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(owner) != null)
                    continue;
                Type type = f.FieldType;
                object value = null;
                if (typeof(UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract)
                    value = Activator.CreateInstance(type);
                else if (type.IsArray)
                    value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    value = Activator.CreateInstance(type);
                else if (type == typeof(GameObject))
                    value = Child(owner, f.Name);
                else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !IsPhysics(type))
                    value = FindOrMake(owner, f.Name, type, scene);
                if (value != null)
                    f.SetValue(owner, value);
            }
        }

        private static bool IsPhysics(Type type) => typeof(Collider2D).IsAssignableFrom(type) || typeof(Rigidbody2D).IsAssignableFrom(type);

        private static GameObject Child(Component owner, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        private static Component FindOrMake(Component owner, string name, Type type, bool scene)
        {
            if (!typeof(Transform).IsAssignableFrom(type))
            {
                for (Transform t = owner.transform; t != null; t = t.m_parent)
                    if (t.gameObject.GetComponent(type) is Component c)
                        return c;
                foreach (GameObject root in Engine.s_objects)
                    if (root.transform.m_parent == null && root.GetComponent(type) is Component c)
                        return scene ? c : null;
            }
            return Child(owner, name).AddComponent(type);
        }

        // Instantiate: the copy's constructor has run; now the serialized fields come over, references inside the copy remapped.
        internal static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                    continue;
                bool standIn = t.Assembly == typeof(Object).Assembly;
                // Private fields of user scripts are skipped even when marked SerializeField,
                // which Unity's Instantiate would copy; here such a field keeps what the copy's
                // own constructor set.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || standIn) && !f.IsInitOnly && !f.IsNotSerialized)
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case UnityEventBase e:
                    return e.Copy(d => Remap(d, map));
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsClass && type.IsSerializable && !(value is string) && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
            {
                object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(clone, CopyValue(f.GetValue(value), map));
                return clone;
            }
            // Anything else, a Dictionary for one, is handed over as the same reference as the
            // source's; Unity does not serialize such a field, so its copy keeps what its own
            // initializer gave.
            return value;
        }

        private static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            if (d.Target is Object o && map.TryGetValue(o, out Object mapped))
                return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
            return d;
        }
    }
}
