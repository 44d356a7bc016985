using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Moves the object's local position from where it starts to endPosition in moveTime seconds,
    /// once or back and forth, from the moment it is enabled until StopMoving is set.
    /// </summary>
    public class ObjectMovement : MonoBehaviour
    {
        public float moveTime = 1;
        [SerializeField] private Vector3 endPosition;
        [SerializeField] private bool loop;

        private Vector3 startPosition;
        private float currentTime;

        public bool StopMoving { get; set; }

        private void Awake()
        {
            startPosition = transform.localPosition;
        }

        private void OnEnable()
        {
            currentTime = 0;
        }

        private void Update()
        {
            if (StopMoving)
                return;
            currentTime += Time.deltaTime;
            float amount = currentTime / moveTime;
            if (loop)
            {
                // Every second leg runs back, from the end to the start.
                amount = amount % 2;
                if (amount > 1)
                    amount = 2 - amount;
            }
            else if (amount >= 1)
            {
                StopMoving = true;
            }
            transform.localPosition = Vector3.Lerp(startPosition, endPosition, amount);
        }
    }
}
