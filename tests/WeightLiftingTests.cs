using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Weightlifting: every tap lands on the lift's controls, anywhere on the screen.</summary>
    public class WeightLiftingTests
    {
        private static void Begin()
        {
            Game.Open("WeightLifting");
            Commands.Click("ControlGame", "Restart");
            Commands.Wait(0.5f);
        }

        /// <summary>A tap shows the marker, which starts rising half a second later; a tap after the wait grabs.</summary>
        private static void Grab(float wait)
        {
            Commands.Touch(640, 360);
            Commands.Wait(0.5f + wait);
            Commands.Touch(640, 360);
            Commands.Wait(0.6f);
        }

        [Fact]
        public void ThreeAttemptsOfRisingLoadEndInTheSummary()
        {
            Begin();
            Assert.Equal("5Kg", Game.Shown("Load"));
            Grab(1.9f);
            Commands.Touch(640, 360, 10);
            Commands.Wait(0.1f);
            Commands.Touch(640, 360, 10);
            Assert.Equal("sprite Marker", Game.Shown("BalanceMarker"));
            Assert.Contains("audio: DidItEn", Game.Output(() => Commands.Wait(7.5f)));
            Commands.Wait(2);
            Assert.Equal("20Kg", Game.Shown("Load"));

            // A full tilt drives the balance marker into the red zone.
            Grab(1.4f);
            Commands.Touch(640, 360, 10);
            Commands.Wait(0.1f);
            Commands.Touch(640, 360, 10);
            Commands.Tilt(1);
            Assert.Contains("audio: FailEn", Game.Output(() => Commands.Wait(7.5f)));
            Commands.Tilt(0);
            Commands.Wait(2);
            Assert.Equal("45Kg", Game.Shown("Load"));

            Grab(0.9f);
            Commands.Wait(10);
            Assert.StartsWith("1st Try: ", Game.Shown("GameOverText"));
            // The failed second attempt had points from its grab; none of them stay in the total.
            int[] points = Game.Shown("GameOverText").Split(' ').Where(word => int.TryParse(word, out _)).Select(int.Parse).ToArray();
            Assert.Equal(new[] { points[0], 0, points[2], points[0] + points[2] }, points);
        }

        [Fact]
        public void TheGrabScoresByTheMarkerHeightAndTheBaseZoneFails()
        {
            Begin();
            Grab(1.5f);
            float markerY = ((RectTransform)Engine.SceneObjects.First(go => go.name == "GrabMarker").transform).anchoredPosition.y;
            Assert.Equal(Mathf.RoundToInt(100 * (markerY - 10) / 175.8f).ToString(), Game.Shown("Score"));
            Assert.True(markerY > 170);
            Assert.Equal("playing LiftingWeight", Game.Shown("Player"));

            Begin();
            Grab(0.05f);
            Commands.Wait(1);
            Assert.Equal("playing Fail", Game.Shown("Player"));
            Assert.Equal("0", Game.Shown("Score"));
        }

        [Fact]
        public void TenTapsPassALiftPhaseAndTheCountStartsAgainForTheNext()
        {
            Begin();
            Grab(1.5f);
            int grabbed = int.Parse(Game.Shown("Score"));
            Commands.Touch(640, 360, 9);
            Assert.Equal("playing LiftingWeight", Game.Shown("Player"));
            Commands.Touch(640, 360);
            Assert.Equal("playing LiftPhaseTwo", Game.Shown("Player"));
            int firstPhase = int.Parse(Game.Shown("Score")) - grabbed;
            // The tap that passes a phase counts once more, for the next phase.
            Commands.Touch(640, 360, 8);
            Assert.Equal("playing LiftPhaseTwo", Game.Shown("Player"));
            Commands.Touch(640, 360);
            Assert.Equal("playing BalanceCenter", Game.Shown("Player"));
            // Each phase scores by its own time: as quick as the first, the second scores as much.
            Assert.Equal(firstPhase, int.Parse(Game.Shown("Score")) - grabbed - firstPhase);
        }
    }
}
