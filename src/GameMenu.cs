using UnityEngine;

/// <summary>
/// The game's menu; userPanel is the screen shown while playing.
/// </summary>
public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;
    public GameObject userPanel;

    void Awake()
    {
        Instance = this;
    }
}
