using UnityEngine;

/// <summary>
/// Adds to the player's saved gold and experience.
/// </summary>
public static class AchievementsManager
{
    public static void AddGold(int gold)
    {
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + gold);
    }

    public static void AddXP(int xp)
    {
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP", 0) + xp);
    }
}
