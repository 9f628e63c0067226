// Stand-in for the sign-in service behind Unity's Social API: the device account, the UI opened and the leaderboards are host data.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        // Host data: the account on the device (none by default), the last UI opened, board id -> user id -> score.
        public static string deviceAccount;
        public static string shownUI;
        public static Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();

        static LocalUser user = new LocalUser();
        public static ILocalUser localUser { get { return user; } }

        public static void ShowAchievementsUI() { if (user.authenticated) shownUI = "achievements"; }

        public static void ShowLeaderboardUI() { if (user.authenticated) shownUI = "leaderboard"; }

        // The board's scores, best first, ranked from 1.
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Dictionary<string, long> board;
            if (!leaderboards.TryGetValue(leaderboardID, out board))
                board = new Dictionary<string, long>();
            callback(board.OrderByDescending(s => s.Value)
                .Select((s, i) => (IScore)new Score { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray());
        }

        class LocalUser : ILocalUser
        {
            string signedInAs;

            // Signed in while the account used stays on the device.
            public bool authenticated { get { return signedInAs != null && signedInAs == deviceAccount; } }
            public string id { get { return authenticated ? signedInAs : string.Empty; } }

            public void Authenticate(Action<bool> callback)
            {
                signedInAs = deviceAccount;
                callback(authenticated);
            }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }
}
