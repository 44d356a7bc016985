using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void RankMedalPanelShowsTheCountsAndTheNextGoal()
        {
            Game.Open("Main");
            GameManager.hasLiberatedWeightLifting = false;
            Commands.Click("SceneControl", "LoadScene", "Main");
            Commands.Wait(0.1f);
            Assert.Null(Game.Shown("UnlockGoal"));
            Commands.Click("RankMedal", "Activate");
            Assert.Equal(GameManager.numberOfGoldMedals.ToString(), Game.Shown("GoldMedals"));
            Assert.StartsWith(GameManager.language == "Pt" ? "Consiga 2" : "Get 2 gold", Game.Shown("UnlockGoal"));
        }
    }
}
