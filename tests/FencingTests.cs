/*
 * Plays the fencing scene with screen swipes and checks scoring, the player's animation, the round
 * timer and how the bout ends. Begin opens the scene at difficulty 1, waits 4.5 s and returns the
 * ControlGame, so a test can set PlayerScore directly. LungeUntilScored repeats a 300 px rightward
 * drag, one per second, until PlayerScore shows the wanted text.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FencingTests
    {
        private static Fencing.ControlGame Begin()
        {
            Game.Open("Fencing");
            Commands.Click("Controls", "DefineDifficulty", "1");
            Commands.Wait(4.5f);
            return Object.FindObjectOfType<Fencing.ControlGame>();
        }

        private static void LungeUntilScored(string score)
        {
            // Gives up after 20 lunges. It compares the shown text, so the score must be written
            // as shown, "01" rather than "1".
            for (int i = 0; i < 20 && Game.Shown("PlayerScore") != score; i++)
            {
                Commands.Drag(500, 300, 800, 300, 0.2f);
                Commands.Wait(1);
            }
        }

        [Fact]
        public void ALungeThatReachesTheIdleEnemyScores()
        {
            Begin();
            Assert.Equal("03:00", Game.Shown("Timer"));
            LungeUntilScored("01");
            Assert.Equal("01", Game.Shown("PlayerScore"));
            Assert.NotEqual("03:00", Game.Shown("Timer"));
        }

        [Fact]
        public void SwipesOverATenthOfTheScreenDodgeAndParry()
        {
            Begin();
            // A 200 px drag to the left dodges.
            Commands.Drag(800, 300, 600, 300, 0.2f);
            Assert.Equal("playing dodge", Game.Shown("Player"));
            Commands.Wait(1);
            // A drag of 50 px right and 200 px down parries.
            Commands.Drag(600, 200, 650, 400, 0.2f);
            Assert.Equal("playing defense", Game.Shown("Player"));
            Commands.Wait(1);
            Commands.Drag(500, 300, 620, 300, 0.2f);
            Assert.Equal("playing idle", Game.Shown("Player"));
            // A touch that made no swipe is not carried into the finger's next touch.
            Commands.Wait(1);
            // A 10 px drag makes no swipe, so the player stays idle.
            Commands.Drag(800, 300, 810, 300, 0.2f);
            Assert.Equal("playing idle", Game.Shown("Player"));
        }

        [Fact]
        public void TheBoutEndsAtFifteenPoints()
        {
            Fencing.ControlGame control = Begin();
            // Fourteen points puts the bout one touch from 15.
            control.PlayerScore = 14;
            LungeUntilScored("15");
            Assert.Equal("Victory!", Game.Shown("ResultText"));
            // The summary appears only after a wait; 3 s is allowed for it here.
            Commands.Wait(3);
            Assert.StartsWith("Your score: 15 | Opponent's score: ", Game.Shown("GameOverText"));
        }

        [Fact]
        public void WhenTimeRunsOutTheClockStaysAtZero()
        {
            Begin();
            // 186 s is past the 3:00 shown at the start, so the clock must stop at 00:00 rather
            // than count further.
            Commands.Wait(186);
            Assert.Equal("00:00", Game.Shown("Timer"));
            Assert.Contains("Time Left: 00:00", Game.Shown("GameOverText"));
        }
    }
}
