// Stands in for UnityEngine.Transform: parent/children and local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p is null ? scale : Div(scale, p.lossyScale);
            }
            gameObject.Refresh();
        }

        /// <summary>
        /// This method and SetParent both accept this transform or one of its descendants as the
        /// parent, which Unity refuses, and such a parent forms a loop that root, position and
        /// TransformPoint then recurse through.
        /// </summary>
        internal void Attach(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT is null ? localScale : Mul(parentT.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Mul(localScale, p);
            return parentT is null ? q : parentT.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = parentT is null ? p : parentT.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(localRotation) * (q - localPosition), localScale);
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.x != 0 || d.y != 0 || d.z != 0) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        // Inside a placeholder hierarchy a missing child is created on first lookup.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var s in n.Split('/'))
            {
                t = t.Child(s) ?? (t.gameObject.placeholder ? t.Make(s) : null);
                if (t is null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        /// <summary>
        /// In a placeholder hierarchy, an index past the end adds empty children named child0,
        /// child1 and so on until the index exists, so GetChild(2) on a childless transform makes
        /// three, whereas Unity throws for an index out of range.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && index >= children.Count) Make("child" + children.Count);
            return children[index];
        }

        internal Transform Child(string n) => children.Find(c => c.name == n);
        internal Transform Make(string n)
        {
            var g = new GameObject(n) { placeholder = true };
            g.transform.Attach(this);
            return g.transform;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
