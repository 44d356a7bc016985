using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game as the example runs it: Main is loaded once per process (SceneControl's first Awake
    /// runs once), then each test plays from the menu with the input a user gives, with no medals
    /// won and, but for the menu's tests, every sport open.
    /// </summary>
    public static class Game
    {
        private static bool started;

        public static void Open(string scene, int seed = 1)
        {
            if (!started)
            {
                Scenes.Start();
                started = true;
            }
            UnityEngine.Random.InitState(seed);
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            GameManager.language = "En";
            Social.reportedScores.Clear();
            Social.reportedAchievements.Clear();
            GameManager.numberOfGoldMedals = GameManager.numberOfSilverMedals = GameManager.numberOfBronzeMedals = 0;
            GameManager.hasLiberatedWeightLifting = GameManager.hasLiberatedFencing = GameManager.hasLiberatedBoxe = scene != "Main";
            Commands.Click("SceneControl", "LoadScene", "Main");
            Commands.Wait(0.1f);
            if (scene != "Main")
            {
                Commands.Click("SceneControl", "LoadScene", scene);
                Commands.Wait(0.1f);
            }
        }

        /// <summary>What the screen shows, by object name (the last one of each name).</summary>
        public static Dictionary<string, string> Screen()
        {
            Dictionary<string, string> shown = new Dictionary<string, string>();
            foreach (string line in Commands.Show().Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(": ");
                shown[line.Substring(0, colon).Trim()] = line.Substring(colon + 2);
            }
            return shown;
        }

        /// <summary>What the phone's outputs and the platform services printed while the action ran.</summary>
        public static string Output(Action action)
        {
            StringWriter writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return writer.ToString();
        }

        public static string Shown(string name)
        {
            string text;
            return Screen().TryGetValue(name, out text) ? text : null;
        }
    }
}
