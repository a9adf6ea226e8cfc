// Stands in for the Rating service, the game's online leaderboard server.
// A plain stand-in, not the real service: boards live in memory for this process only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rating
{
    public class RatingUser
    {
        public readonly string id, userName;

        public RatingUser(string id, string userName) { this.id = id; this.userName = userName; }
    }

    public class UserRatingItem
    {
        public readonly string userId, userName;
        public readonly int score;

        public UserRatingItem(string userId, string userName, int score)
        {
            this.userId = userId;
            this.userName = userName;
            this.score = score;
        }
    }

    public class LiderBoardItem
    {
        public readonly UserRatingItem firstUser, secondUser, localUser;

        public LiderBoardItem(UserRatingItem firstUser, UserRatingItem secondUser, UserRatingItem localUser)
        {
            this.firstUser = firstUser;
            this.secondUser = secondUser;
            this.localUser = localUser;
        }
    }

    public static class RatingService
    {
        class Entry
        {
            public string userName;
            public int score;
            public long reachedAt;
        }

        static readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();
        static readonly Dictionary<string, string> names = new Dictionary<string, string>();
        static long clock;
        static RatingUser user;

        public static RatingUser localUser
        {
            get
            {
                string id = SystemInfo.deviceUniqueIdentifier;
                if (user == null || user.id != id) user = new RatingUser(id, "Player");
                return user;
            }
        }

        public static void SendScore(string board, int score) => SendScore(board, localUser.id, localUser.userName, score);

        public static void SendScore(string board, string userId, string userName, int score)
        {
            if (!boards.TryGetValue(board, out var entries)) boards[board] = entries = new Dictionary<string, Entry>();
            names[userId] = userName;
            if (!entries.TryGetValue(userId, out var entry))
                entries[userId] = new Entry { userName = userName, score = score, reachedAt = ++clock };
            else
            {
                entry.userName = userName;
                if (score > entry.score) { entry.score = score; entry.reachedAt = ++clock; }
            }
        }

        public static UserRatingItem[] GetTop(string board, int count)
        {
            if (!boards.TryGetValue(board, out var entries) || count <= 0) return new UserRatingItem[0];
            return entries.OrderByDescending(e => e.Value.score).ThenBy(e => e.Value.reachedAt).Take(count)
                .Select(e => new UserRatingItem(e.Key, e.Value.userName, e.Value.score)).ToArray();
        }

        public static UserRatingItem GetUser(string board, string userId)
        {
            if (boards.TryGetValue(board, out var entries) && entries.TryGetValue(userId, out var e))
                return new UserRatingItem(userId, e.userName, e.score);
            string name = userId == localUser.id ? localUser.userName : names.TryGetValue(userId, out var n) ? n : "";
            return new UserRatingItem(userId, name, 0);
        }

        public static LiderBoardItem GetLiderBoard(string board)
        {
            UserRatingItem[] top = GetTop(board, 2);
            UserRatingItem empty = new UserRatingItem("", "", 0);
            return new LiderBoardItem(top.Length > 0 ? top[0] : empty, top.Length > 1 ? top[1] : empty, GetUser(board, localUser.id));
        }

        public static void Clear()
        {
            boards.Clear();
            names.Clear();
            clock = 0;
        }
    }
}
