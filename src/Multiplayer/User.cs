namespace Multiplayer
{
    /// <summary>
    /// One leaderboard entry.
    /// </summary>
    public class User
    {
        public string name;
        public int level;
        public int score;
    }
}
