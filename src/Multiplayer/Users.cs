using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer
{
    /// <summary>
    /// The leaderboard: the 100 ranked users of a period, lowest rank first (index 99 is rank 1),
    /// and the real player, whose score is his experience.
    /// </summary>
    public class Users
    {
        public enum Period
        {
            DAY
        }

        public static readonly Users Instance = new Users();
        public List<User> currentUsers = new List<User>();

        public static string NickNameRealUser { get { return PlayerPrefs.GetString("NickName", "Player"); } }
        public static int ScoreRealUser { get { return PlayerPrefs.GetInt("XP", 0); } }
        public static int LevelRealUser { get { return ScoreRealUser / 1000 + 1; } }

        /// <summary>
        /// The same period always gives the same table.
        /// </summary>
        public void ChangeTop(Period period)
        {
            System.Random random = new System.Random((int)period);
            currentUsers.Clear();
            int score = 0;
            for (int rank = 100; rank >= 1; rank--)
            {
                score += random.Next(1, 500);
                currentUsers.Add(new User { name = "User" + rank, level = score / 1000 + 1, score = score });
            }
        }

        /// <summary>
        /// The index of the player's place by his score, kept two rows from either end so that
        /// the table always has two rows on each side of him.
        /// </summary>
        public int GetCurrentPositionRealPlayer()
        {
            int pos = currentUsers.FindAll(user => user.score < ScoreRealUser).Count;
            return System.Math.Min(System.Math.Max(pos, 2), currentUsers.Count - 3);
        }
    }
}
