// Games-service stand-in: the sign-in and games service cannot be had here. Signing in succeeds and
// lasts until SignOut; achievement progress and scores are kept per id; each call prints one line.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        bool signedIn;
        public Dictionary<string, double> achievements = new Dictionary<string, double>();
        public Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>
        /// The configuration is ignored in this stub.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
        }

        /// <summary>Makes this the platform Social uses.</summary>
        public static PlayGamesPlatform Activate()
        {
            InitializeInstance(null);
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated => signedIn;

        /// <summary>
        /// Sign-in always succeeds at once with true in this stub, whereas the real platform can
        /// fail or be cancelled by the user.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("[games] signed in");
            callback(true);
        }

        public void SignOut()
        {
            signedIn = false;
            Console.WriteLine("[games] signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn) achievements[achievementID] = progress;
            Console.WriteLine("[games] achievement " + achievementID + " " + progress + "%" + (signedIn ? "" : " not kept: not signed in"));
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn) scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : 0);
            Console.WriteLine("[games] score " + score + " posted to " + board + (signedIn ? "" : " not kept: not signed in"));
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("[games] leaderboard " + board + " shown, best " + (scores.TryGetValue(board, out long best) ? best : 0));
    }
}
