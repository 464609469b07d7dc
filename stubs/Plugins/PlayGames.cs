// Stand-in for the Google Play Games plugin: there is no Play Games service here. Sign-in takes the
// player that PLAYGAMES_PLAYER names ("id:name") and fails without it, as offline; leaderboards and
// achievements are kept in memory and printed when shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        string playerId, playerName;
        Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();
        Dictionary<string, double> achievements = new Dictionary<string, double>();

        /// <summary>Makes Instance the platform that Social's calls go to.</summary>
        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return playerId != null; } }
        public string id { get { return playerId; } }
        public string userName { get { return playerName; } }

        public void Authenticate(Action<bool> callback)
        {
            string player = Environment.GetEnvironmentVariable("PLAYGAMES_PLAYER");
            if (!string.IsNullOrEmpty(player) && player.Contains(":"))
            {
                playerId = player.Substring(0, player.IndexOf(':'));
                playerName = player.Substring(player.IndexOf(':') + 1);
            }
            callback(authenticated);
        }

        /// <summary>Keeps the player's best score on the leaderboard.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!authenticated)
            {
                callback(false);
                return;
            }
            if (!leaderboards.ContainsKey(board))
                leaderboards[board] = new Dictionary<string, long>();
            long best;
            leaderboards[board].TryGetValue(playerName, out best);
            leaderboards[board][playerName] = Math.Max(best, score);
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            var lines = new List<string>();
            if (leaderboards.ContainsKey(board))
                foreach (KeyValuePair<string, long> entry in leaderboards[board])
                    lines.Add(entry.Key + " " + entry.Value);
            Debug.Log("Leaderboard " + board + ": " + (lines.Count == 0 ? "no scores" : string.Join(", ", lines)));
        }

        /// <summary>
        /// Here progress is kept and true returned even before sign-in, as in IncrementAchievement.
        /// The real plugin calls back false until a player is signed in.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            double kept;
            achievements.TryGetValue(achievementID, out kept);
            achievements[achievementID] = Math.Max(kept, progress);
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            double kept;
            achievements.TryGetValue(achievementID, out kept);
            achievements[achievementID] = kept + steps;
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, double> entry in achievements)
                lines.Add(entry.Key + " " + entry.Value);
            Debug.Log("Achievements: " + (lines.Count == 0 ? "none" : string.Join(", ", lines)));
        }
    }
}

// Only named by the first commit's GooglePlayGames files.
namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch
    {
    }

    public class Invitation
    {
    }
}
