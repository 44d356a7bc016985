using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Keeps the camera at its target's position plus the offset, while canFollow is set.
    /// </summary>
    public class CameraHardFollow : MonoBehaviour
    {
        public Vector3 cameraOffset;
        public bool canFollow = true;
        [SerializeField] private Transform target;

        private void LateUpdate()
        {
            if (canFollow)
                transform.position = target.position + cameraOffset;
        }
    }
}
