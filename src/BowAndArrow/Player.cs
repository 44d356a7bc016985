/*
 * Drives the archer. A touch reported through HasPressed starts aiming, then Update lets
 * ControlIntputs move the force and angle indicator while the arms follow it. Releasing that
 * finger fires one arrow whose force is the indicator's x scale. canShoot stays false from the
 * shot until CancelEmotions runs one second after the arrow reports Missed or Hit, so a new shot
 * waits for the previous arrow's result. Hit and Missed also play reactions and pass the result to
 * HUD, which adds or removes arrow icons.
 */
using UnityEngine;

namespace BowAndArrow
{
    public class Player : MonoBehaviour, IToucheable
    {

        [SerializeField]
        GameObject forceIndicator;
        [SerializeField]
        ControlIntputs refInputs;
        [SerializeField]
        GameObject arms;
        [SerializeField]
        Animator bodyAnimator;
        [SerializeField]
        GameObject arrowPrefab;
        [SerializeField]
        Transform muzzle;
        [SerializeField]
        HUD hud;
        [SerializeField]
        AudioSource audioShot;
        [SerializeField]
        AudioSource audioReadyShot;
        [SerializeField]
        AudioSource audioMissedShot;
        [SerializeField]
        AudioSource audioHitCenterTarget;

        bool isBeingPressed;
        /// <summary>
        /// Finger id of the touch that started aiming; release is detected for this finger only.
        /// </summary>
        int idFinger;
        Vector2 initialTouchPos;

        Animator armsAnimator;

        bool canShoot = true;

        Vector3 armsPosResting = new Vector3(-0.78f, -0.15f, 0);
        Vector3 armsPosAim = new Vector3(-0.5f, 0.11f, 0);

        void Start()
        {
            forceIndicator.SetActive(false);
            armsAnimator = arms.GetComponentInChildren<Animator>();
        }

        void Update()
        {
            if (isBeingPressed && canShoot)
            {
                refInputs.ControlForceAngleIndicator(idFinger, forceIndicator, gameObject, initialTouchPos, true);

                AnimateArms();
                if (refInputs.HasStopedTouching(idFinger))
                {
                    ShootArrow(arms.transform, forceIndicator.transform.localScale.x);

                    isBeingPressed = false;
                    forceIndicator.SetActive(false);

                    armsAnimator.Play("Shoot");
                    arms.transform.localPosition = armsPosResting;
                    arms.transform.localEulerAngles = Vector3.zero;
                    bodyAnimator.Play("Shoot");

                    canShoot = false;
                }
            }
        }

        void ShootArrow(Transform armsTransform, float force)
        {
            GameObject arrow = Instantiate(arrowPrefab, muzzle.transform.position, armsTransform.rotation) as GameObject;

            arrow.GetComponent<Arrow>().Init(force);
            audioShot.Play();
        }

        void AnimateArms()
        {
            arms.transform.localPosition = armsPosAim;
            armsAnimator.Play("Aim");
            bodyAnimator.Play("Aim");
            float currentGunAngle = forceIndicator.transform.localEulerAngles.z;

            // localEulerAngles.z runs from 0 to 360, so these two checks let the arms follow only
            // angles between -20 and 30 degrees; outside that band they keep their last angle.
            if (currentGunAngle > 340)
                arms.transform.localEulerAngles = new Vector3(0, 0, currentGunAngle);

            if (currentGunAngle < 30)
                arms.transform.localEulerAngles = new Vector3(0, 0, currentGunAngle);


        }

        public void HasPressed(int idFinger = 0)
        {
            if (SceneControl.paused || !canShoot)
                return;
            // Array.Find returns a default Touch when no touch has this finger id, which gives a
            // start position of zero.
            initialTouchPos = System.Array.Find(Input.touches, touch => touch.fingerId == idFinger).position;
            this.idFinger = idFinger;
            forceIndicator.SetActive(true);
            isBeingPressed = true;
            audioReadyShot.Play();
        }

        public void Missed()
        {
            GetComponent<Collider>().enabled = false;
            audioMissedShot.Play();
            arms.SetActive(false);
            bodyAnimator.Play("Sad");
            // CancelEmotions restores idle and re-enables shooting, the collider and the arms
            // after one second.
            Invoke("CancelEmotions", 1);
            hud.UpdateArrows(false);
        }

        public void Hit(int score)
        {
            // Only the bullseye value 200 plays the voice line. Both 200 and the 150 from
            // HighScoreHit pass score > 100, so they count as bullseyes in HUD and give back an
            // arrow instead of using one, while a 50-point hit uses one.
            if (score == 200)
                GetComponent<SoundEvent>().PlayVoice("GreatHit");

            // Cancelled first so that a second result within the same second restarts the
            // one-second reaction rather than stacking calls.
            CancelInvoke("CancelEmotions");
            GetComponent<Collider>().enabled = false;
            arms.SetActive(false);
            bodyAnimator.Play("Happy");
            Invoke("CancelEmotions", 1);
            hud.UpdateScore(score, score > 100);
            hud.UpdateArrows(score > 100);
        }

        void CancelEmotions()
        {
            bodyAnimator.Play("Idle");
            canShoot = true;
            GetComponent<Collider>().enabled = true;
            arms.SetActive(true);
        }


    }
}
