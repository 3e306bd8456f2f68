// Stand-in for the Play Games plug-in, a sign-in service that is not rebuilt: sign-in succeeds as
// a local player, and scores, unlocked achievements and the screens shown are kept in memory.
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
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        public readonly List<string> unlockedAchievements = new List<string>();
        public readonly List<string> shownUIs = new List<string>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        /// <summary>Makes the platform the one Social forwards to.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Scores stay in memory, with the highest kept per board, and the callback always gets
            // true. The plug-in sends them to the Play Games service instead.
            bestScores[board] = Math.Max(score, bestScores.GetValueOrDefault(board));
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !unlockedAchievements.Contains(achievementID))
                unlockedAchievements.Add(achievementID);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            shownUIs.Add("achievements");
        }

        public void ShowLeaderboardUI()
        {
            shownUIs.Add("leaderboard");
        }
    }
}
