// Stand-in for the Unity engine's Transform and RectTransform: hierarchy, world and local position
// (a child's world position is its parent's plus its local one), rotation, scale and UI anchors.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax = new Vector2(1, 1), offsetMin, offsetMax, pivot = new Vector2(0.5f, 0.5f);
    }
}
