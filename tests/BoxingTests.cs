/*
 * Plays the boxing scene through the player's button clicks and checks the enemy's animation, both
 * life bars, the sounds and the final summary. Begin opens the scene, picks difficulty 1 and
 * returns the Enemy, so a test can force an attack or guard with DefineState and then time its own
 * input from that moment.
 */
using Example;
using Boxe;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BoxingTests
    {
        /// <summary>Punches while the enemy stands idle and dodges each attack to its side.</summary>
        private static void Fight(int rounds)
        {
            // The loop stops on the first round where GameOverText is shown. Fight(2000) with its
            // 0.1 s waits covers at most 200 s of play.
            for (int i = 0; i < rounds && Game.Shown("GameOverText") == null; i++)
            {
                string enemy = Game.Shown("Provolone");
                // The enemy's shown animation decides each round: rightAttack is dodged DownRight,
                // leftAttack DownLeft, idle gets a punch (UpLeft on even rounds, UpRight on odd),
                // and any other state gets no input that round.
                if (enemy == "playing rightAttack")
                    Commands.Click("Player", "IsPressingButton", "DownRight");
                else if (enemy == "playing leftAttack")
                    Commands.Click("Player", "IsPressingButton", "DownLeft");
                else if (enemy == "playing idle")
                    Commands.Click("Player", "IsPressingButton", i % 2 == 0 ? "UpLeft" : "UpRight");
                Commands.Wait(0.1f);
            }
        }

        private static Enemy Begin()
        {
            Game.Open("Boxing");
            Commands.Click("Controlers", "Init", "1");
            // The tests count all their timings from after this 4.1 s wait.
            Commands.Wait(4.1f);
            return Object.FindObjectOfType<Enemy>();
        }

        [Fact]
        public void ADodgeToTheSideOfTheAttackBreaksTheGuardAndToTheOtherSideIsHit()
        {
            Enemy enemy = Begin();
            // The punch lands 0.7 s after it starts, and a dodge lasts 0.5 s.
            enemy.DefineState("rightAttack", 1);
            // Dodging 0.3 s in covers 0.3 to 0.8 s, which holds the 0.7 s hit.
            Commands.Wait(0.3f);
            Commands.Click("Player", "IsPressingButton", "DownRight");
            Assert.Contains("audio: Ouch", Game.Output(() => Commands.Wait(0.5f)));
            Assert.Equal("playing guardBreak", Game.Shown("Provolone"));
            Assert.Equal("fill 1.00", Game.Shown("PlayerLife"));
            Commands.Wait(1.5f);
            // The same DownRight dodge against a left attack is hit, so life falls from 1.00 to
            // 0.90.
            enemy.DefineState("leftAttack", 1);
            Commands.Wait(0.3f);
            Commands.Click("Player", "IsPressingButton", "DownRight");
            Commands.Wait(0.5f);
            Assert.Equal("fill 0.90", Game.Shown("PlayerLife"));
        }

        [Fact]
        public void APunchIntoAGuardIsBlocked()
        {
            Enemy enemy = Begin();
            enemy.DefineState("Defense", 1);
            Commands.Click("Player", "IsPressingButton", "UpLeft");
            Assert.Contains("audio: HitDefense", Game.Output(() => Commands.Wait(0.3f)));
            Assert.Equal("fill 1.00", Game.Shown("EnemyLife"));
        }

        [Fact]
        public void AFightEndsInAKnockOutAndTheSummary()
        {
            Begin();
            Fight(2000);
            // Leaves 7 s after the knockout before the summary is read.
            Commands.Wait(7);
            // Difficulty 1, picked after the scene started, gives the enemy 12 HP.
            Assert.StartsWith("Successful strikes: 12 |", Game.Shown("GameOverText"));
        }
    }
}
