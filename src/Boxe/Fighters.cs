/*
 * Base for both boxers. A string-named state plays the matching animator state and returns to idle
 * after its duration, and an attack state schedules the subclass's OnAttack hook shortly before it
 * ends. Subclasses decide in OnAttack whether the blow lands and then call DefineDamage. That
 * starts the target's ReceiveDamage coroutine, which cuts health, updates the life bar, and plays
 * either a damage reaction or, at zero, the defeat followed by a report to ControlGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Boxe
{
    public class Fighters : MonoBehaviour
    {
        [SerializeField]
        protected Animator refAnimator;
        [SerializeField]
        private Image lifeBar;
        [SerializeField]
        private ParticleSystem leftDamageParticle;
        [SerializeField]
        private ParticleSystem rightDamageParticle;
        protected SoundEvent refSound;
        [SerializeField]
        private SoundEvent voices;

        private int _MAX_HP;
    

        private ControlGame refControlGame;

        protected bool isDead;

        /// <summary>
        /// Stays "starting" until ControlGame sets both fighters idle, which keeps Enemy's AI and
        /// Player's buttons inactive until then.
        /// </summary>
        protected string currentState = "starting";

        protected int _HP = 50;

        protected float timeDamage = .6f;

        /// <summary>
        /// Cleared when an attack schedules OnAttack and restored by EndAnimation, so at most one
        /// blow is scheduled per attack.
        /// </summary>
        bool canReceiveDamage = true;

        public int HP
        {
            get { return _HP; }
        }

        public int MAX_HP
        {
            get { return _MAX_HP; }
        }

        public string CurrentState
        {
            get
            {
                return currentState;
            }
        }

        protected void Start()
        {
            // The maximum is captured from _HP at start; Enemy starts again when its difficulty is set.
            _MAX_HP = _HP;
            refControlGame = GameObject.Find("Controlers").GetComponentInChildren<ControlGame>();
            refSound = GetComponent<SoundEvent>();
        }

        protected void Update()
        {

        }

        public void DefineState(string state, float timeAnimation)
        {
            currentState = state;
            refAnimator.Play(state, 0, 0);
            // Cancelling first means the newest state decides when idle returns, so an earlier
            // state's timer cannot cut it short.
            CancelInvoke("EndAnimation");
            Invoke("EndAnimation", timeAnimation);

            // Any new state, such as a damage reaction, cancels a pending blow, so getting hit
            // interrupts an attack.
            CancelInvoke("OnAttack");
            if (currentState.Contains("Attack") && canReceiveDamage)
            {
                // The blow resolves 0.3 seconds before the animation ends: 0.2 seconds into the
                // player's 0.5 second attack, or 0.7 seconds into the enemy's 1 second attack.
                Invoke("OnAttack", timeAnimation - .3f);
                canReceiveDamage = false;
            }
        }

        void EndAnimation()
        {
            currentState = "idle";
            canReceiveDamage = true;
            refAnimator.Play("idle");
        }

        protected virtual void OnAttack()
        {
        }

        protected void DefineDamage(Fighters refFighter)
        {
            // The blow lands only if the animator is really in an attack state, not just the state
            // string.
            if (refAnimator.GetCurrentAnimatorStateInfo(0).IsName("rightAttack") || refAnimator.GetCurrentAnimatorStateInfo(0).IsName("leftAttack"))
            {
                if (currentState == "leftAttack")
                {
                    // A left attack reaches the target's right side, and a right attack reaches
                    // its left side.
                    StartCoroutine(refFighter.ReceiveDamage("Right"));
                }
                else if (currentState == "rightAttack")
                {
                    StartCoroutine(refFighter.ReceiveDamage("Left"));
                }
            }
        }

        public virtual IEnumerator ReceiveDamage(string direction)
        {
            if (isDead)
            {
                yield break;
            }

            refSound.PlayEffect("Hit");
            if (direction == "Left")
            {
                leftDamageParticle.Play();
            }
            else
            {
                rightDamageParticle.Play();
            }
            this._HP--;
            if (this.name == "Player")
            {
                voices.PlayVoice("OsmarDamage");
            }
            // Example: 27 of 36 HP fills 0.75 of the bar.
            float lifePercent = (float)_HP / _MAX_HP;
            lifeBar.fillAmount = lifePercent;
            if (_HP <= 0)
            {
                if (this.name == "Player")
                {
                    voices.PlayVoice("OsmarDead");
                }
                else
                {
                    voices.PlayVoice("ProvoloneDead");
                }
                DefineState("Defeat", 6);
                isDead = true;
                // The one-second wait lets the defeat begin before ControlGame ends the bout.
                yield return new WaitForSeconds(1);
                refControlGame.FinishedGame(this);
            }
            else
            {
                DefineState("damage" + direction, timeDamage);
            }
        }
    }

}
