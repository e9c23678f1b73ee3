using UnityEngine;

public static class MainCharacter
{
    /// <summary>
    /// Which character the player plays, saved: 0 for Player, 1 for Player2.
    /// </summary>
    public static class StaticParams
    {
        public static int GetCharID()
        {
            return PlayerPrefs.GetInt("CharID", 0);
        }

        public static void SetCharID(int id)
        {
            PlayerPrefs.SetInt("CharID", id);
        }
    }
}
