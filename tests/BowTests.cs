/*
 * Plays the archery scene through its host. Each test opens the "Bow" scene, then feeds either
 * drags given as four numbers or raw touches frame by frame. It lets time pass so the shot can
 * resolve, then checks the text shown on named objects or the printed output. Scores, arrow counts
 * and the new target's place all follow from the fixed drags below.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Archery: the archer stands at pixel 172, 180; a drag back and down aims, the release shoots.</summary>
    public class BowTests
    {
        /// <summary>
        /// Each string is a drag's start x and y, then its end x and y. All of them start on the
        /// archer, so only the end point sets the aim. As the tests check, Bullseye scores 200, Hit
        /// 50, DeadCentre 350 and Miss nothing.
        /// </summary>
        internal const string Bullseye = "172 180 12 95", Hit = "172 180 22 100", Miss = "172 180 2 90", DeadCentre = "172 180 12 97";

        internal static void Shoot(string drag, float seconds = 4)
        {
            float[] p = drag.Split(' ').Select(float.Parse).ToArray();
            Commands.Drag(p[0], p[1], p[2], p[3]);
            // Waits four seconds by default so the shot is settled before anything is read; tests
            // that pass 3 wait less.
            Commands.Wait(seconds);
        }

        internal static int ArrowsShown()
        {
            // Names ending in (Clone) are left out. A bullseye from a fresh scene leaves ten of
            // these shown.
            return Game.Screen().Keys.Count(name => name.StartsWith("Arrow") && !name.EndsWith("(Clone)"));
        }

        [Fact]
        public void ABullseyeScoresAndANewSmallerTargetAppears()
        {
            Game.Open("Bow");
            string output = Game.Output(() => Shoot(Bullseye, 3));
            Assert.Contains("audio: GreatHitEn", output);
            Assert.Equal("200", Game.Shown("Score"));
            Assert.Equal(10, ArrowsShown());
            Assert.EndsWith("size 0.99", Game.Shown("Target(Clone)"));
        }

        [Fact]
        public void AShotAimedAtTheNewTargetWhereShowPutsItHitsIt()
        {
            Game.Open("Bow");
            Shoot(Hit);
            Assert.Equal("at 762, 251, size 0.99", Game.Shown("Target(Clone)"));
            // Aims at 762, 251, where the target moved after the first hit. The score going from
            // 50 to 250 shows this scores as a bullseye.
            Shoot("172 180 30 110");
            Assert.Equal("250", Game.Shown("Score"));
        }

        [Fact]
        public void AHitOffCentreScoresFiftyAndAMissSpendsAnArrow()
        {
            Game.Open("Bow");
            Shoot(Hit);
            Assert.Equal("50", Game.Shown("Score"));
            int arrows = ArrowsShown();
            Assert.Contains("audio: MissedShot", Game.Output(() => Shoot(Miss)));
            Assert.Equal("50", Game.Shown("Score"));
            // A miss takes exactly one arrow from the count read before it.
            Assert.Equal(arrows - 1, ArrowsShown());
        }

        private static void Frame(params Touch[] touches)
        {
            Input.SetTouches(touches);
            Engine.Step();
        }

        private static Touch Finger(int id, float x, float y, TouchPhase phase)
        {
            return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
        }

        [Fact]
        public void ASecondFingerAimsAndShootsAfterTheFirstIsLifted()
        {
            Game.Open("Bow");
            // Finger 0 is pressed away from the archer and held while finger 1 starts on the
            // archer; then finger 0 lifts.
            Frame(Finger(0, 640, 600, TouchPhase.Began));
            Frame(Finger(0, 640, 600, TouchPhase.Stationary), Finger(1, 172, 180, TouchPhase.Began));
            Frame(Finger(0, 640, 600, TouchPhase.Ended), Finger(1, 172, 180, TouchPhase.Stationary));
            // Moves finger 1 in nine equal steps from 172, 180. For i = 9 this gives 172 - 160 =
            // 12 and 180 - 85 = 95, the Bullseye end point.
            for (int i = 1; i <= 9; i++)
                Frame(Finger(1, 172 - 160 * i / 9f, 180 - 85 * i / 9f, TouchPhase.Moved));
            Frame(Finger(1, 12, 95, TouchPhase.Ended));
            // The host keeps the last touches for later frames, so clearing them stops the ended
            // finger from being seen again.
            Input.SetTouches();
            Commands.Wait(3);
            // A score of 200, as for Bullseye, shows the second finger's drag was taken as the
            // shot.
            Assert.Equal("200", Game.Shown("Score"));
        }

        [Fact]
        public void ADeadCentreShotAddsTheHighScoreBonus()
        {
            Game.Open("Bow");
            Shoot(DeadCentre, 3);
            Assert.Equal("350", Game.Shown("Score"));
        }

        [Fact]
        public void SomeNewTargetsMove()
        {
            Game.Open("Bow", 4);
            Shoot(Bullseye, 3);
            // Reads the Target text, waits half a second and expects it to differ, so this target
            // has moved.
            string shown = Game.Shown("Target");
            Commands.Wait(0.5f);
            Assert.NotEqual(shown, Game.Shown("Target"));
        }
    }
}
