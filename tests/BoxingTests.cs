using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BoxingTests
    {
        /// <summary>Punches while the enemy stands idle and dodges each attack to its side.</summary>
        private static void Fight(int rounds)
        {
            for (int i = 0; i < rounds && Game.Shown("GameOverText") == null; i++)
            {
                string enemy = Game.Shown("Provolone");
                if (enemy == "playing rightAttack")
                    Commands.Click("Player", "IsPressingButton", "DownRight");
                else if (enemy == "playing leftAttack")
                    Commands.Click("Player", "IsPressingButton", "DownLeft");
                else if (enemy == "playing idle")
                    Commands.Click("Player", "IsPressingButton", i % 2 == 0 ? "UpLeft" : "UpRight");
                Commands.Wait(0.1f);
            }
        }

        [Fact]
        public void AFightEndsInAKnockOutAndTheSummary()
        {
            Game.Open("Boxing");
            Commands.Click("Controlers", "Init", "1");
            Commands.Wait(4.1f);
            Fight(2000);
            Commands.Wait(7);
            System.Console.Error.WriteLine(Commands.Show());
            Assert.StartsWith("Successful strikes", Game.Shown("GameOverText"));
        }
    }
}
