/*
 * Awake stores the last awakened instance in the static Instance, through which ShowProfileWindow
 * makes the assigned window visible.
 */
using UnityEngine;

/// <summary>
/// The achievements screens.
/// </summary>
public class AchievementsUI : MonoBehaviour
{
    public static AchievementsUI Instance;
    public GameObject profileWindow;

    void Awake()
    {
        Instance = this;
    }

    public void ShowProfileWindow()
    {
        profileWindow.SetActive(true);
    }
}
