/*
 * Drives the Main menu: the medal panel toggle, the locks that medal counts put on sports, and the
 * ranking buttons. Game.Open leaves every sport locked when it opens Main, so each test sets
 * GameManager's gold count directly and then clicks to see what it opens.
 */
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void RankMedalPanelShowsTheCountsAndTheNextGoal()
        {
            Game.Open("Main");
            Assert.Null(Game.Shown("UnlockGoal"));
            // The first Activate opens the panel and the second closes it, so UnlockGoal is only
            // shown in between.
            Commands.Click("RankMedal", "Activate");
            Assert.Equal(GameManager.numberOfGoldMedals.ToString(), Game.Shown("GoldMedals"));
            Assert.StartsWith("Get 2 gold", Game.Shown("UnlockGoal"));
            Commands.Click("RankMedal", "Activate");
            Assert.Null(Game.Shown("UnlockGoal"));
        }

        [Fact]
        public void ALockedSportStaysClosedUntilItsMedalsAreWon()
        {
            Game.Open("Main");
            GameManager.numberOfGoldMedals = 1;
            // One gold medal does not unlock WeightLifting: the load is refused and Main stays
            // active, with no achievement reported.
            Commands.Click("SceneControl", "LoadScene", "WeightLifting");
            Commands.Wait(0.1f);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Empty(Social.reportedAchievements);

            // Five gold medals pass the first two goals at once, in their order; boxing stays closed.
            GameManager.numberOfGoldMedals = 5;
            Commands.Click("SceneControl", "LoadScene", "Boxing");
            Commands.Wait(0.1f);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "unlockLift", "unlockFencing" }, Social.reportedAchievements);
            // The fencing unlock is also saved to PlayerPrefs, as 1.
            Assert.Equal(1, PlayerPrefs.GetInt("hasLiberatedFencing"));
            Commands.Click("SceneControl", "LoadScene", "Fencing");
            Commands.Wait(0.1f);
            Assert.Equal("Fencing", SceneManager.GetActiveScene().name);
            // Loading a sport also records it as the current sport.
            Assert.Equal("Fencing", GameManager.currentSport);
        }

        [Fact]
        public void RankingButtonsShowLeaderboardsAchievementsAndGoBack()
        {
            Game.Open("Main");
            Assert.Contains("play games: leaderboard fencing shown", Game.Output(() => Commands.Click("Ranking", "CallRanking", "Fencing")));
            Assert.Contains("achievements screen shown", Game.Output(() => Commands.Click("Ranking", "ShowAchievements")));
            // Back returns to the menu: Main is loaded again, with the medal panel closed.
            Commands.Click("RankMedal", "Activate");
            Commands.Click("Ranking", "CallRanking", "Back");
            Commands.Wait(0.1f);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            // GoldMedals is missing from the screen, so the reloaded menu shows its medal panel
            // closed.
            Assert.Null(Game.Shown("GoldMedals"));
        }
    }
}
