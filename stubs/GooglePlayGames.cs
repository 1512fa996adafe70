// Stand-in for Google Play Games (GooglePlayGames): a plain sign-in and leaderboard stand-in, not
// the service. Authenticate signs in a local player; the best score reported to each board is kept
// in memory, and ShowLeaderboardUI writes the boards to standard output.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        Dictionary<string, long> best = new Dictionary<string, long>();
        bool signedIn;

        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        /// <summary>
        /// Makes the one instance Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        /// <summary>
        /// Keeps the player's best score for the board while signed in.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
            {
                best[board] = Math.Max(score, best.GetValueOrDefault(board));
            }
            callback(signedIn);
        }

        /// <summary>
        /// The game reports no achievement.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(new IAchievement[0]);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboard");
            foreach (var board in best)
            {
                Console.WriteLine("  " + board.Key + ": " + board.Value);
            }
        }

        public void SignOut()
        {
            signedIn = false;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The scripts name this namespace and call nothing in it.
    /// </summary>
    internal static class Namespace
    {
    }
}
