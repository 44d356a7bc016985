// Stand-in for the Unity engine (UnityEngine and UnityEngine.SocialPlatforms): saved preferences, the
// application, the log and the platform's social services. Where the phone would open a page or a
// screen, a line is printed; Social records what it is given and answers success.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        /// <summary>Host side: keeps the preferences in this file from now on, reading what it holds.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !System.IO.File.Exists(path))
                return;
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2)
                    values[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every SetInt rewrites the whole file at once. Unity by default holds changes in
            // memory until PlayerPrefs.Save or the application quits.
            if (file == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
                lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
            System.IO.File.WriteAllLines(file, lines);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        English,
        Portuguese
    }

    public static class Application
    {
        /// <summary>This host: neither Android nor iOS.</summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>From the machine's culture.</summary>
        public static SystemLanguage systemLanguage
        {
            // Any language other than Portuguese comes out as English, where Unity reports the
            // device's own language.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "pt" ? SystemLanguage.Portuguese : SystemLanguage.English; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("url opened: " + url);
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("warning: " + message);
        }
    }

    public static class Social
    {
        /// <summary>Host side: each reported score, as leaderboard and value.</summary>
        public static readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
        /// <summary>Host side: each achievement reported as complete.</summary>
        public static readonly List<string> reportedAchievements = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores.Add(new KeyValuePair<string, long>(board, score));
            Console.WriteLine("score reported: " + score + " on " + board);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reportedAchievements.Add(achievementID);
            Console.WriteLine("achievement reported: " + achievementID + " at " + progress + "%");
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("achievements screen shown");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
        AllTime
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            Console.WriteLine("game center: completion banner " + (value ? "on" : "off"));
        }

        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            Console.WriteLine("game center: leaderboard " + leaderboardID + " shown");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is loaded at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Slider : Behaviour
    {
        private float current;

        /// <summary>Kept between 0 and 1.</summary>
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0f, 1f); }
        }
    }
}
