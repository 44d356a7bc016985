/*
 * Checks the pause panel in the archery scene: Pause shows it and blocks shooting, Hide lets play
 * go on, Restart reloads the game unpaused, GoToMenu returns to Main, and Pause does nothing once
 * the game is over.
 */
using Example;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class PauseTests
    {
        [Fact]
        public void PauseStopsTheArcherUntilHiddenAndItsButtonsRestartOrLeave()
        {
            Game.Open("Bow");
            Commands.Click("PauseControl", "Pause");
            Assert.Equal("||", Game.Shown("PauseTitle"));
            // While paused, a shot makes no Shot sound.
            Assert.DoesNotContain("audio: Shot", Game.Output(() => BowTests.Shoot(BowTests.Hit, 1)));
            Assert.Contains("play games: leaderboard Bow shown", Game.Output(() => Commands.Click("PauseControl", "ShowLeaderboard")));
            Commands.Click("PauseControl", "Hide");
            Assert.Null(Game.Shown("PauseTitle"));
            BowTests.Shoot(BowTests.Hit);
            // After Hide, one hit scores 50.
            Assert.Equal("50", Game.Shown("Score"));

            // Restarting from the pause panel loads the game again, not paused.
            Commands.Click("PauseControl", "Pause");
            Commands.Click("PauseControl", "Restart");
            Commands.Wait(0.1f);
            // The score is back to 0, which shows the scene was loaded again.
            Assert.Equal("0", Game.Shown("Score"));
            Assert.Null(Game.Shown("PauseTitle"));
            Assert.Contains("audio: Shot", Game.Output(() => BowTests.Shoot(BowTests.Hit, 1)));

            Commands.Click("PauseControl", "GoToMenu");
            Commands.Wait(0.1f);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void NoPauseOnceTheGameIsOver()
        {
            Game.Open("Bow");
            // Activate with a score of 0 ends the game before Pause is tried.
            UnityEngine.Object.FindObjectOfType<GameOverControl>().Activate(0, "");
            Commands.Click("PauseControl", "Pause");
            Assert.Null(Game.Shown("PauseTitle"));
        }
    }
}
