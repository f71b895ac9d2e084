/*
 * Stand-in for Unity: Transform and RectTransform. Transforms form the hierarchy and hold a local
 * position and scale (no rotation); world values go through the parents.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField]
        Vector3 m_LocalPosition;
        [SerializeField]
        Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        /// <summary>
        /// Matches only the names of direct children; Unity's Find also takes slash-separated paths
        /// through the hierarchy.
        /// </summary>
        public Transform Find(string n) => m_Children.Find(c => c.name == n);
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        /// <summary>
        /// Fixed, since this stub keeps no rotation; in Unity, forward turns with the transform's
        /// rotation.
        /// </summary>
        public Vector3 forward => new Vector3(0, 0, 1);

        static float Div(float a, float b) => b == 0 ? a : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
                return;
            Vector3 pos = position, scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                m_LocalScale = m_Parent == null ? scale : Div(scale, m_Parent.lossyScale);
            }
            Scene.Reparented(gameObject, was);
        }

        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
                return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(System.Math.Clamp(index, 0, m_Parent.m_Children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        /// <summary>Hands this transform's place in the tree to a replacement.</summary>
        internal void MoveTo(Transform t)
        {
            t.m_LocalPosition = m_LocalPosition;
            t.m_LocalScale = m_LocalScale;
            t.m_Parent = m_Parent;
            t.m_Children = m_Children;
            if (m_Parent != null)
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
            foreach (var c in m_Children)
                c.m_Parent = t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>The local x and y, as for anchors that meet at the parent's pivot.</summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
