/*
 * Flies a launched arrow, keeps it pointed along its velocity, and settles what it touches. An
 * off-screen trigger counts as a miss. The first target or bullseye collider it meets scores
 * through Player, sticks the arrow to that target, blinks and removes both after one second, and
 * asks CreateTargets for the next target. Start finds Player and CreateTargets by scene object
 * name, and Init must be called right after spawning to give the arrow its push.
 */
using UnityEngine;
using Utils;

namespace BowAndArrow
{
    public class Arrow : MonoBehaviour
    {
        [SerializeField]
        Rigidbody2D refBody;
        [SerializeField]
        AudioSource audioOnTarget;

        /// <summary>
        /// Init scales this by the caller's multiplier, so a multiplier of 0.8 gives a force of 200
        /// along the arrow's right axis.
        /// </summary>
        const float MAX_FORCE = 250;

        Player refPlayer;

        /// <summary>
        /// Set on the first target or bullseye contact, so later contacts score nothing and Update
        /// stops turning the arrow.
        /// </summary>
        bool hit;

        CreateTargets refCreateTargets;

        int pointsByNormalHit = 50;
        int pointsByGreatHit = 150;

        void Start()
        {
            refPlayer = GameObject.Find("Player").GetComponent<Player>();
            refCreateTargets = GameObject.Find("Controllers").GetComponentInChildren<CreateTargets>();
        }

        void Update()
        {
            // Vector3.Angle is unsigned (0 to 180), so turning by 360 minus it is the same as
            // turning clockwise by that angle, which dips the nose as the velocity falls below it.
            if (!hit)
                transform.Rotate(new Vector3(0, 0, 360 - Vector3.Angle(transform.right, refBody.velocity.normalized)));
        }

        public void Init(float forceMultiplayer)
        {
            refBody.AddForce(transform.right * MAX_FORCE * forceMultiplayer);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            // This is checked before the hit flag, so an off-screen contact ends the arrow whether
            // or not it has scored.
            if (other.tag == "OffScreen")
            {
                Missed();
            }

            if (!hit)
            {
                if (other.gameObject.tag == "BullsEye")
                {
                    hit = true;
                    Hit(other, true);
                }
                else if (other.gameObject.tag == "Target")
                {
                    hit = true;
                    Hit(other, false);
                }

            }
        }

        void Hit(Collider2D other, bool bullsEye)
        {
            int score = bullsEye ? 200 : pointsByNormalHit;
            refPlayer.Hit(score);

            refBody.isKinematic = true;
            refBody.velocity = Vector2.zero;
            // Making the body kinematic, stopping it and parenting it keeps the arrow stuck in the
            // target, moving with it until both are destroyed.
            transform.parent = other.transform;

            StartCoroutine(GetComponentInChildren<Renderer>().StartBlink(1));
            if (!bullsEye)
            {
                other.transform.GetComponent<Target>().Activate(score);
                StartCoroutine(other.GetComponent<Renderer>().StartBlink(1));
                Destroy(other.gameObject, 1);
            }
            else
            {
                // A bullseye collider sits on a child of the target, so the Target, the renderer
                // and the object to destroy are all taken from its parent.
                other.transform.GetComponentInParent<Target>().Activate(score);
                StartCoroutine(other.GetComponentInParent<Renderer>().StartBlink(1));
                Destroy(other.transform.parent.gameObject, 1);
            }

            audioOnTarget.Play();
            // The 1.2 second wait lets the one-second destroy of the hit target run before its
            // replacement appears.
            CreateTarget(1.2f);
            Destroy(gameObject, 1);
        }

        void Missed()
        {
            Destroy(gameObject);
            refPlayer.Missed();
        }

        public void HighScoreHit()
        {
            refPlayer.Hit(pointsByGreatHit);
        }

        void CreateTarget(float waitTime)
        {
            refCreateTargets.Create(waitTime);
        }
    }

}
