// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Placement ignores rotation: position = parent.position + Scale(parent.lossyScale, localPosition).
    public class Transform : Component
    {
        Vector3 m_localPosition;
        Vector3 m_localScale = Vector3.one;
        Vector3 m_localEuler;
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, m_localPosition);
            set => m_localPosition = m_parent == null ? value : Divide(value - m_parent.position, m_parent.lossyScale);
        }

        public Vector3 localEulerAngles { get => Normalize(m_localEuler); set => m_localEuler = Normalize(value); }
        public Vector3 eulerAngles
        {
            get => Normalize(m_parent == null ? m_localEuler : m_parent.eulerAngles + m_localEuler);
            set => m_localEuler = Normalize(m_parent == null ? value : value - m_parent.eulerAngles);
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
        public Quaternion localRotation { get => Quaternion.Euler(localEulerAngles); set => localEulerAngles = value.eulerAngles; }

        public Transform parent { get => m_parent; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, m_parent)) return;
            Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
            if (m_parent != null) m_parent.children.Remove(this);
            else Host.roots.Remove(gameObject);
            m_parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Host.roots.Add(gameObject);
            position = pos;
            m_localScale = newParent == null ? scale : Divide(scale, newParent.lossyScale);
            eulerAngles = euler;
            Host.Sync(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position += translation;

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        static Vector3 Normalize(Vector3 e) => new Vector3(Mathf.NormalizeAngle(e.x), Mathf.NormalizeAngle(e.y), Mathf.NormalizeAngle(e.z));
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
