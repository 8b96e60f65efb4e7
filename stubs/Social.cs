// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: Unity's local platform, kept in the running process.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
        string userID { get; }
        int rank { get; }
    }

    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName => "Local User";
        public string id => "0";
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }

    internal class LocalScore : IScore
    {
        public long value { get; internal set; }
        public string userID { get; internal set; }
        public int rank { get; internal set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, List<LocalScore>> boards = new Dictionary<string, List<LocalScore>>();
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out var list)) boards[board] = list = new List<LocalScore>();
            list.Add(new LocalScore { value = score, userID = user.id });
            callback?.Invoke(true);
        }

        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            callback?.Invoke(Sorted(board));
        }

        public static void LoadUsers(string[] ids, Action<IUserProfile[]> callback)
        {
            IUserProfile[] found = ids != null && ids.Contains(user.id) ? new IUserProfile[] { user } : new IUserProfile[0];
            callback?.Invoke(found);
        }

        public static void ReportProgress(string id, double progress, Action<bool> callback)
        {
            achievements[id] = progress;
            callback?.Invoke(true);
        }

        /// <summary>
        /// Writes the boards to the log rather than showing a leaderboard view, as Unity's
        /// platforms do.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            if (boards.Count == 0) { Debug.Log("Leaderboards: none"); return; }
            foreach (var board in boards.Keys)
            {
                Debug.Log("Leaderboard " + board + ":");
                foreach (var s in Sorted(board))
                    Debug.Log("  " + s.rank + ". " + UserName(s.userID) + ": " + s.value);
            }
        }

        public static void ShowAchievementsUI()
        {
            if (achievements.Count == 0) { Debug.Log("Achievements: none"); return; }
            foreach (var a in achievements)
                Debug.Log("Achievement " + a.Key + ": " + a.Value + "%");
        }

        /// <summary>
        /// Unity's Social has no such member. It empties every board and achievement and marks the
        /// user signed out, so Authenticate must be called again to set authenticated.
        /// </summary>
        public static void ResetLocalPlatform()
        {
            boards.Clear();
            achievements.Clear();
            user.authenticated = false;
        }

        static IScore[] Sorted(string board)
        {
            if (board == null || !boards.TryGetValue(board, out var list)) return new IScore[0];
            var sorted = list.OrderByDescending(s => s.value).ToArray();
            for (int i = 0; i < sorted.Length; i++) sorted[i].rank = i + 1;
            return sorted;
        }

        static string UserName(string id) => id == user.id ? user.userName : id;
    }
}
