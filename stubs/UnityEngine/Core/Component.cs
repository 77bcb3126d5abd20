// Stands in for Unity's UnityEngine.Component: the part of a GameObject, with its lookups.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;

        public Transform transform => m_gameObject.m_transform;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which rejects a tag not defined in
        /// its tag manager.
        /// </summary>
        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag) => m_gameObject.tag == tag;

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);

        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
    }
}
