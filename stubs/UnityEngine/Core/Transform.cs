// Stands in for Unity's UnityEngine.Transform: the hierarchy and the local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root => m_parent == null ? this : m_parent.root;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_parent || parent == this)
                return;
            for (Transform t = parent; t != null; t = t.m_parent)
                if (t == this)
                    return;
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ActiveChanged(gameObject, was);
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_localScale;
                for (Transform t = m_parent; t != null; t = t.m_parent)
                    s = new Vector3(s.x * t.m_localScale.x, s.y * t.m_localScale.y, s.z * t.m_localScale.z);
                return s;
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;

        // A direct child by name, or a path "a/b".
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_children)
                    if (child.gameObject.m_name == part)
                    {
                        next = child;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        /// <summary>
        /// For a root object this and SetAsLastSibling do nothing, whereas Unity reorders it among
        /// the scene's root objects.
        /// </summary>
        public void SetAsFirstSibling()
        {
            if (m_parent == null)
                return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            if (m_parent == null)
                return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }

        /// <summary>
        /// Walks a copy of the child list taken when the loop starts, so children added or
        /// reparented inside a foreach don't change the walk; Unity's enumerator reads children by
        /// index as it goes.
        /// </summary>
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
    }
}
