// Stand-in for the Play Games plug-in (GooglePlayGames): showing a leaderboard prints a line.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("play games: leaderboard " + leaderboardId + " shown");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The plug-in's namespace of basic types, which the scripts import and do not use.</summary>
    internal static class Placeholder
    {
    }
}
