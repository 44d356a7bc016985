/*
 * Plays the boxing opponent. Whenever it goes idle it schedules TryToAct, which attacks from a
 * random side with a chance scaled by difficulty. Each of the player's attacks gives it a chance,
 * through TryToGuard, to enter Defense and then launch a red-tinted counterattack once it is idle
 * again. When its own attack resolves, a player dodge toward the same side turns it into a guard
 * break that blocks guarding for a while; otherwise the damage goes to the player.
 */
using UnityEngine;
using Utils;

namespace Boxe
{
    public class Enemy : Fighters
    {
        [SerializeField]
        private Player refPlayer;
        [SerializeField]
        private SpriteRenderer refRenderer;
        [SerializeField]
        private ParticleSystem guardBreakParticle;

        private int difficulty = 3;

        bool isTryingToAct;
        bool isCounterAttacking;

        float timeAttack = 1;
        float chanceToAttack = .25f;
        float chanceToAct = .25f;
        float timeToAct = 1;
        float timeGuardBreak = 1;
        float chanceToGuard = .3f;

        public int attackCounter;
        public int dodgeCounter;

        bool canGuard = true;

        public int Difficulty
        {
            get { return difficulty; }
        }

        public bool IsCounterAttacking
        {
            get { return isCounterAttacking; }
        }

        // Use this for initialization
        void Start()
        {
            // HP grows with difficulty: 3 gives 36 and 2 gives 24, and base.Start then copies it
            // into MAX_HP.
            _HP = difficulty * 12;
            base.Start();
        }

        public void SetDifficulty(int value)
        {
            difficulty = value;
            // The difficulty is picked after the scene has started, so HP and MAX_HP are set again.
            Start();
        }

        // Update is called once per frame
        void Update()
        {
            if (currentState == "idle" && !isTryingToAct)
            {
                Invoke("TryToAct", timeToAct);
                // Keeps Update from scheduling another TryToAct on every idle frame until the
                // pending one has run.
                isTryingToAct = true;
            }
            if (isCounterAttacking && currentState == "idle")
            {
                // Also blocks normal scheduling until EndCounter clears it after timeAttack.
                isTryingToAct = true;
                refRenderer.color = new Color(1, .5f, .5f);
                DefineState(SideToAttack() + "Attack", timeAttack);
                Invoke("EndCounter", timeAttack);
            }
        }

        void TryToAct()
        {
            if (CanAct(chanceToAttack))
            {
                DefineState(SideToAttack() + "Attack", timeAttack);
            }
            isTryingToAct = false;
        }

        string SideToAttack()
        {
            // The integer overload excludes its upper bound, so this is 0 or 1, one for each side.
            float randomValue = Random.Range(0, 2);
            string side = string.Empty;
            attackCounter++;
            if (randomValue == 0)
                side = "right";
            else
                side = "left";

            return side;
        }

        bool CanAct(float chance, bool hasToBeIdle = true)
        {
            if (currentState != "idle" && hasToBeIdle)
            {
                return false;
            }
            float random = Random.Range(0f, 1f);
            // The chance scales with difficulty: the 0.25 attack chance becomes 0.75 at difficulty
            // 3 and certain at 4, and the 0.3 guard chance becomes 0.9 at difficulty 3.
            return random <= chance * difficulty;
        }

        protected override void OnAttack()
        {
            // A dodge to the same side as the attack makes the blow miss and stuns the enemy
            // instead.
            if (refPlayer.CurrentState == "dodgeRight" && currentState == "rightAttack")
            {
                GuardBreak();
                return;
            }
            if (refPlayer.CurrentState == "dodgeLeft" && currentState == "leftAttack")
            {
                GuardBreak();
                return;
            }

            DefineDamage(refPlayer);
        }

        void GuardBreak()
        {
            dodgeCounter++;
            guardBreakParticle.Play();
            Object.FindObjectOfType<GameOverControl>().GetComponent<SoundEvent>().RandomizeEffect("Ouch");
            DefineState("guardBreak", timeGuardBreak);
            canGuard = false;
            // Integer division makes this 3 seconds at difficulty 1, 1 second at 2 or 3, and 0
            // from 4 up.
            Invoke("AllowGuard", 3 / difficulty);
        }

        void AllowGuard()
        {
            canGuard = true;
        }

        public void TryToGuard()
        {
            // hasToBeIdle is false, so it can guard even in mid-attack; the counterattack itself
            // starts from Update once the state returns to idle.
            if (canGuard && CanAct(chanceToGuard, false) && !isCounterAttacking && !isDead)
            {
                DefineState("Defense", 1);
                isCounterAttacking = true;
            }
        }

        void EndCounter()
        {
            isCounterAttacking = false;
            isTryingToAct = false;
            refRenderer.color = new Color(1, 1, 1);
        }
    }
}
