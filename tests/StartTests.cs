using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>The start, as a user runs it: the example program in its own process, with a saved game.</summary>
    public class StartTests
    {
        private static string Run(string prefs, string script)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
            start.ArgumentList.Add("--prefs");
            start.ArgumentList.Add(prefs);
            using (Process example = Process.Start(start))
            {
                example.StandardInput.Write(script);
                example.StandardInput.Close();
                string output = example.StandardOutput.ReadToEnd();
                example.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void SavedMedalsAndUnlockedSportsAreLoaded()
        {
            string prefs = Path.GetTempFileName();
            File.WriteAllText(prefs, "goldMedals=1\nsilverMedals=2\nbronzeMedals=0\nhasLiberatedWeightLifting=1\n");
            string output = Run(prefs, "click RankMedal Activate\nshow\nclick SceneControl LoadScene WeightLifting\nwait 0.1\n");
            Assert.Contains("GoldMedals: 1\n  SilverMedals: 2\n  BronzeMedals: 0", output);
            Assert.Matches("UnlockGoal: (Get|Consiga) 5", output);
            Assert.Contains("scene: WeightLifting", output);
            Assert.DoesNotContain("achievement reported", output);
        }

        [Fact]
        public void SavedMedalsThatReachAGoalUnlockItsSport()
        {
            string prefs = Path.GetTempFileName();
            File.WriteAllText(prefs, "goldMedals=0\nsilverMedals=3\nbronzeMedals=3\n");
            string output = Run(prefs, "show\n");
            Assert.Contains("achievement reported: unlockLift", output);
            Assert.DoesNotContain("unlockFencing", output);
            Assert.Contains("hasLiberatedWeightLifting=1", File.ReadAllText(prefs));
        }
    }
}
