using UnityEngine;

/// <summary>
/// Takes the player out of play for a cut-scene and brings him back.
/// </summary>
public class QuestSystem : MonoBehaviour
{
    public static QuestSystem inst;

    void Awake()
    {
        inst = this;
    }

    public void PlayerSwitchOff()
    {
        CharParameters.inst.gameObject.SetActive(false);
    }

    /// <summary>
    /// With no pos the player comes back where he was.
    /// </summary>
    public void PlayerSwitchOnInPos(Transform pos)
    {
        if (pos)
        {
            CharParameters.inst.transform.position = pos.position;
            CharParameters.inst.transform.rotation = pos.rotation;
        }
        CharParameters.inst.gameObject.SetActive(true);
    }
}
