using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Archery: the archer stands at pixel 172, 180; a drag back and down aims, the release shoots.</summary>
    public class BowTests
    {
        internal const string Bullseye = "172 180 12 95", Hit = "172 180 22 100", Miss = "172 180 2 90", DeadCentre = "172 180 12 97";

        internal static void Shoot(string drag, float seconds = 4)
        {
            float[] p = drag.Split(' ').Select(float.Parse).ToArray();
            Commands.Drag(p[0], p[1], p[2], p[3]);
            Commands.Wait(seconds);
        }

        internal static int ArrowsShown()
        {
            return Game.Screen().Keys.Count(name => name.StartsWith("Arrow"));
        }

        [Fact]
        public void ABullseyeScoresAndANewSmallerTargetAppears()
        {
            Game.Open("Bow");
            string output = Game.Output(() => Shoot(Bullseye, 3));
            Assert.Contains("audio: GreatHitEn", output);
            Assert.Equal("200", Game.Shown("Score"));
            Assert.Equal(10, ArrowsShown());
            GameObject target = Engine.SceneObjects.Single(go => go.name.EndsWith("Target(Clone)"));
            Assert.Equal(0.99f, (target.GetComponent<BowAndArrow.Target>() ?? target.GetComponentInChildren<BowAndArrow.Target>()).transform.lossyScale.x, 3);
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
            Assert.Equal(arrows - 1, ArrowsShown());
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
            Transform target = Engine.SceneObjects.Single(go => go.name == "MovingTarget(Clone)").GetComponentInChildren<BowAndArrow.Target>().transform;
            float y = target.position.y;
            Commands.Wait(0.5f);
            Assert.NotEqual(y, target.position.y);
        }
    }
}
