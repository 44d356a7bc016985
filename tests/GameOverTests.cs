/*
 * Checks what happens when a game ends: the summary text, the medal sprite, the saved medal
 * counts, the reported scores and achievements, and the sharing links. One test plays archery with
 * BowTests.Shoot until the arrows run out. The others call GameOverControl.Activate directly with
 * chosen scores. Game.Open clears the reported scores and achievements, so each test sees only its
 * own.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameOverTests
    {
        [Fact]
        public void WhenTheArrowsRunOutTheMedalIsShownSavedAndTheScoreReported()
        {
            Game.Open("Bow");
            // The medal count before the game, so the check below expects exactly one more.
            int bronze = GameManager.numberOfBronzeMedals;
            BowTests.Shoot(BowTests.Bullseye);
            // At most ten misses, stopping as soon as GameOverText is shown.
            for (int i = 0; i < 10 && Game.Shown("GameOverText") == null; i++)
                BowTests.Shoot(BowTests.Miss);
            Assert.Equal(0, BowTests.ArrowsShown());
            Assert.Equal("Targets Hit: 0 | Bullseyes: 1 |  | Total Score: 200", Game.Shown("GameOverText"));
            Assert.Equal("sprite BronzeMedal", Game.Shown("Medal"));
            Assert.Equal(bronze + 1, GameManager.numberOfBronzeMedals);
            Assert.Equal(bronze + 1, PlayerPrefs.GetInt("bronzeMedals"));
            // Exactly one score is reported, under "Bow", with the total of 200.
            Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<string, long>("Bow", 200) }, Social.reportedScores);
        }

        [Fact]
        public void MedalThresholdsAreStrictAndGoldReportsItsAchievement()
        {
            Game.Open("Bow");
            GameOverControl gameOver = Object.FindObjectOfType<GameOverControl>();
            // 800 gives silver and 801 gold, so gold needs strictly more than 800.
            gameOver.Activate(800, "");
            Assert.Equal("sprite SilverMedal", Game.Shown("Medal"));
            Assert.Empty(Social.reportedAchievements);
            // Only the gold medal reports the goldArrow achievement; silver reported nothing.
            gameOver.Activate(801, "");
            Assert.Equal("sprite GoldMedal", Game.Shown("Medal"));
            Assert.Equal(new[] { "goldArrow" }, Social.reportedAchievements);
            // 150 is below every medal threshold.
            gameOver.Activate(150, "");
            Assert.Equal("sprite NoMedal", Game.Shown("Medal"));
            // With the highest score only, the best score gives the medal value and the text.
            Social.reportedScores.Clear();
            gameOver.Activate(new[] { 900, 500 }, true, "");
            Assert.Equal(3, Social.reportedScores[0].Value);
            Assert.Equal("Você fez 900 pontos!", Game.Shown("GameOverText"));
        }

        [Fact]
        public void ATripleJumpScoreIsReportedInCentimetresRoundedUp()
        {
            Game.Open("TripleJump");
            // 12.341 m is 1234.1 cm, which rounds up to 1235, reported under "tripleJump".
            Object.FindObjectOfType<GameOverControl>().Activate(12.341f, "");
            Assert.Equal(1235, Social.reportedScores[0].Value);
            Assert.Equal("tripleJump", Social.reportedScores[0].Key);
        }

        [Fact]
        public void SharingOpensFacebookAndTwitterAndATextOver140CharactersOpensNothing()
        {
            Game.Open("Bow");
            GameOverControl gameOver = Object.FindObjectOfType<GameOverControl>();
            gameOver.Activate(300, "");
            // The opened URL reaches the console, so the link is checked through Output.
            string facebook = Game.Output(() => Commands.Click("GameOverControl", "PostOnSocialMidia", "facebook"));
            Assert.Contains("url opened: http://www.facebook.com/dialog/feed?app_id=", facebook);
            Assert.Contains("name=I+scored+300+points+in+Archery.", facebook);
            string twitter = Game.Output(() => Commands.Click("GameOverControl", "PostOnSocialMidia", "twitter"));
            Assert.Contains("url opened: http://twitter.com/intent/tweet?text=I+scored+300+points+in+Archery!!", twitter);
            Assert.Contains("play games: leaderboard Bow shown", Game.Output(() => Commands.Click("GameOverControl", "ShowRank")));
            // 141 characters open nothing while 140 open a URL, so the limit includes 140.
            Assert.Equal(string.Empty, Game.Output(() => GameManager.shareToTwitter(new string('a', 141))));
            Assert.Contains("url opened", Game.Output(() => GameManager.shareToTwitter(new string('a', 140))));
        }
    }
}
