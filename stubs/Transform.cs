// Stand-in for the Unity engine (UnityEngine): the transform tree, in two dimensions (rotation about z only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;
        private float angle;
        private Vector3 scale = new Vector3(1, 1, 1);

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
            set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(WorldAngle); }
            set { angle = value.angle - (parentTransform == null ? 0 : parentTransform.WorldAngle); }
        }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(0, 0, ((angle % 360) + 360) % 360); }
            set { angle = value.z; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                    return scale;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        public Vector3 right
        {
            get
            {
                float radians = WorldAngle * Mathf.Deg2Rad;
                return new Vector3((float)Math.Cos(radians), (float)Math.Sin(radians), 0);
            }
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                float worldAngle = WorldAngle;
                Vector3 worldScale = lossyScale;
                SetParent(value);
                position = worldPosition;
                angle = worldAngle - (value == null ? 0 : value.WorldAngle);
                Vector3 p = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                scale = new Vector3(worldScale.x / p.x, worldScale.y / p.y, worldScale.z / p.z);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            angle += eulers.z;
        }

        /// <summary>Host side: puts this transform under another, keeping the local values.</summary>
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world position, rotation and scale, as the
            // parent setter here does; here the local fields stay as they were.
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        internal float WorldAngle
        {
            get { return angle + (parentTransform == null ? 0 : parentTransform.WorldAngle); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            float radians = WorldAngle * Mathf.Deg2Rad;
            float x = point.x * s.x, y = point.y * s.y;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            Vector3 origin = position;
            return new Vector3(origin.x + x * cos - y * sin, origin.y + x * sin + y * cos, origin.z + point.z * s.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 origin = position;
            float radians = -WorldAngle * Mathf.Deg2Rad;
            float x = point.x - origin.x, y = point.y - origin.y;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector3((x * cos - y * sin) / s.x, (x * sin + y * cos) / s.y, (point.z - origin.z) / s.z);
        }

        internal void CopyLocal(Transform source)
        {
            local = source.local;
            angle = source.angle;
            scale = source.scale;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>The local x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            // Anchors and pivot play no part, unlike Unity, where anchoredPosition is measured
            // from the anchor reference point.
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
