/*
 * Runs the example program as its own dotnet process, with a saved game in a temporary prefs file
 * and a script fed to its input, then checks what it printed and what it saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>The start, as a user runs it: the example program in its own process, with a saved game.</summary>
    public class StartTests
    {
        /// <summary>Runs the example on a saved game; gives what it printed, and the saved game after.</summary>
        private static string Run(string saved, string script, out string savedAfter)
        {
            string prefs = Path.GetTempFileName();
            File.WriteAllText(prefs, saved);
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
            start.ArgumentList.Add("--prefs");
            start.ArgumentList.Add(prefs);
            using (Process example = Process.Start(start))
            {
                example.StandardInput.Write(script);
                // Closing the input ends the script, which lets the process exit.
                example.StandardInput.Close();
                // All the output is read before the wait for exit, so a full output pipe cannot
                // stall the process.
                string output = example.StandardOutput.ReadToEnd();
                example.WaitForExit();
                // The prefs file is read after exit so it holds the final saved state, then the
                // temporary file is deleted.
                savedAfter = File.ReadAllText(prefs);
                File.Delete(prefs);
                return output;
            }
        }

        [Fact]
        public void SavedMedalsAndUnlockedSportsAreLoaded()
        {
            string saved;
            // One gold, two silver and WeightLifting already unlocked: the next goal asks for 5,
            // and WeightLifting opens without reporting an achievement.
            string output = Run("goldMedals=1\nsilverMedals=2\nbronzeMedals=0\nhasLiberatedWeightLifting=1\n", "click RankMedal Activate\nshow\nclick SceneControl LoadScene WeightLifting\nwait 0.1\n", out saved);
            Assert.Contains("GoldMedals: 1\n  SilverMedals: 2\n  BronzeMedals: 0", output);
            // The pattern accepts either language's wording.
            Assert.Matches("UnlockGoal: (Get|Consiga) 5", output);
            Assert.Contains("scene: WeightLifting", output);
            Assert.DoesNotContain("achievement reported", output);
        }

        [Fact]
        public void SavedMedalsThatReachAGoalUnlockItsSport()
        {
            string saved;
            // No gold but three silver and three bronze unlocks WeightLifting at start, and the
            // unlock is written back to the prefs file.
            string output = Run("goldMedals=0\nsilverMedals=3\nbronzeMedals=3\n", "show\n", out saved);
            Assert.Contains("achievement reported: unlockLift", output);
            Assert.DoesNotContain("unlockFencing", output);
            Assert.Contains("hasLiberatedWeightLifting=1", saved);
        }
    }
}
