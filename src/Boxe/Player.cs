/*
 * Controls the player's boxer from on-screen buttons. The upper buttons attack left or right and
 * give the enemy a chance to guard, the lower buttons dodge, and any press is ignored unless the
 * boxer is idle. When its attack resolves, an enemy in Defense or counterattacking blocks it;
 * otherwise the hit goes through DefineDamage.
 */
using UnityEngine;
using Utils;

namespace Boxe
{
    public class Player : Fighters, IButtonPressedListener
    {
        [SerializeField]
        private Enemy enemy;
        [SerializeField]
        private ParticleSystem defenseParticle;

        private float timeToAttack = .5f;
        private float timeToDodge = .5f;

        // Use this for initialization
        void Start()
        {
            // The player always starts with 10 HP, whatever the difficulty.
            _HP = 10;
            base.Start();
        }

        // Update is called once per frame
        void Update()
        {
            GetInputs();
        }

        void GetInputs()
        {
        }

        public void IsPressingButton(string buttonName)
        {
            if (currentState != "idle")
            {
                return;
            }
            if (buttonName == "UpLeft")
            {
                DefineState("leftAttack", timeToAttack);
                // The enemy is asked when the attack starts, so it may switch to Defense before
                // the blow resolves 0.2 seconds later.
                enemy.TryToGuard();
            }
            else if (buttonName == "UpRight")
            {
                DefineState("rightAttack", timeToAttack);
                enemy.TryToGuard();
            }
            else if (buttonName == "DownLeft")
            {
                DefineState("dodgeLeft", timeToDodge);
                refSound.PlayEffect("Dodge");
            }
            else if (buttonName == "DownRight")
            {
                DefineState("dodgeRight", timeToDodge);
                refSound.PlayEffect("Dodge");
            }
        }

        protected override void OnAttack()
        {
            if (enemy.CurrentState == "Defense" || enemy.IsCounterAttacking)
            {
                refSound.PlayEffect("HitDefense");
                defenseParticle.Play();
                return;
            }

            DefineDamage(enemy);
        }
    }
}
