// Stand-in for the Unity engine (not rebuilt): Transform (local/world position and rotation, hierarchy) and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NoClone] internal Transform parentT;
        [NoClone] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        internal Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Re-parents keeping the local values; runs activation messages if that changes activeInHierarchy.</summary>
        public void SetParent(Transform p)
        {
            for (var a = p; a is not null; a = a.parentT)
                if (ReferenceEquals(a, this)) throw new InvalidOperationException("A transform cannot be parented under itself.");
            var go = gameObject;
            bool was = go.activeInHierarchy;
            // Unity's SetParent(p) keeps the world position and rotation by default
            // (worldPositionStays is true); this stub keeps the local values, so world position
            // and rotation change with the new parent.
            Link(p);
            if (was == go.activeInHierarchy) return;
            if (was) EngineLoop.Deactivate(go); else EngineLoop.Activate(go);
        }

        internal void Link(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        /// <summary>A direct child by name, or a path "A/B" down the hierarchy.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) is null) return null;
            return t;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        internal void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 1e-6f) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
