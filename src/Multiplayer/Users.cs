using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer
{
    /// <summary>
    /// The leaderboard: the 100 ranked users of a period, lowest rank first (index 99 is rank 1),
    /// the real player among them in his place by score; his score is his experience.
    /// </summary>
    public class Users
    {
        public enum Period
        {
            DAY
        }

        public static readonly Users Instance = new Users();
        public List<User> currentUsers = new List<User>();
        User realUser;

        public static string NickNameRealUser { get { return PlayerPrefs.GetString("NickName", "Player"); } }
        public static int ScoreRealUser { get { return PlayerPrefs.GetInt("XP", 0); } }
        public static int LevelRealUser { get { return ScoreRealUser / 1000 + 1; } }

        /// <summary>
        /// The same period always gives the same 99 other users.
        /// </summary>
        public void ChangeTop(Period period)
        {
            System.Random random = new System.Random((int)period);
            currentUsers.Clear();
            int score = 0;
            for (int i = 1; i < 100; i++)
            {
                score += random.Next(1, 500);
                currentUsers.Add(new User { name = "User" + i, level = score / 1000 + 1, score = score });
            }
            realUser = new User { name = NickNameRealUser, level = LevelRealUser, score = ScoreRealUser };
            currentUsers.Insert(currentUsers.FindAll(user => user.score < realUser.score).Count, realUser);
        }

        /// <summary>
        /// The index of the player in currentUsers, -1 when he is not in it.
        /// </summary>
        public int GetCurrentPositionRealPlayer()
        {
            return currentUsers.IndexOf(realUser);
        }
    }
}
