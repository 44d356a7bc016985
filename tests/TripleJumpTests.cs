/*
 * Plays three triple jump tries and checks each try's distance, a foul and the best-jump summary.
 * RunAtFullSpeed waits 4.2 s and then taps 65 times; Jump follows it with three upward swipes,
 * 1.45, 0.7 and 0.6 s apart, and waits 5.7 s for the try to finish.
 */
using Example;
using Xunit;

namespace Tests
{
    /// <summary>Triple jump: taps run, swipes up take off and power the hops.</summary>
    public class TripleJumpTests
    {
        private static void RunAtFullSpeed()
        {
            Commands.Wait(4.2f);
            Commands.Touch(640, 360, 65);
        }

        private static void SwipeUp()
        {
            // The drag runs from y 100 to y 640 at the centre x.
            Commands.Drag(640, 100, 640, 640, 0.2f);
        }

        private static void Jump()
        {
            RunAtFullSpeed();
            Commands.Wait(1.45f);
            SwipeUp();
            Commands.Wait(0.7f);
            SwipeUp();
            Commands.Wait(0.6f);
            SwipeUp();
            Commands.Wait(5.7f);
        }

        [Fact]
        public void ThreeTriesWithAFoulShowTheBestDistance()
        {
            Game.Open("TripleJump");
            // The countdown shows 3 right after the scene opens.
            Assert.Equal("3", Game.Shown("Countdown"));
            Jump();
            string first = Game.Shown("Try1");
            // The timed jump goes past 16 m.
            Assert.StartsWith("16.", first);
            Commands.Wait(2);

            // Running over the foul line without a swipe is a foul: the try counts 0.
            RunAtFullSpeed();
            Commands.Wait(3);
            Assert.Equal("Foul!", Game.Shown("FoulFeedback"));
            Commands.Wait(2);
            Assert.Equal("0", Game.Shown("Try2"));
            Commands.Wait(2);

            Jump();
            string summary = Game.Shown("GameOverText");
            Assert.StartsWith("1st Try: " + first + " m | 2nd Try: 0 m | 3rd Try: ", summary);
            // The best jump is whichever of tries one and three is greater, since try two was a
            // foul scored 0; a tie gives try three.
            Assert.EndsWith("Best Jump: " + (float.Parse(first) > float.Parse(Game.Shown("Try3")) ? first : Game.Shown("Try3")) + " m", summary);
        }
    }
}
