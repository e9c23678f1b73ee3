/*
 * Spawns a player character at this object's pose based on the stored character ID. Once quest
 * progress reaches a threshold, it swaps in the second character. Switch relies on the player that
 * Start spawned.
 */
using UnityEngine;

public class AutoCharSwitcher : MonoBehaviour
{
    public static AutoCharSwitcher inst;

    void Start()
    {
        inst = this;

        if (MainCharacter.StaticParams.GetCharID() == 1)
            player = Instantiate (NpcAsset.Instance.GetExactNpc("Player2"), transform.position, transform.rotation);
        else
        {
            player = Instantiate (NpcAsset.Instance.GetExactNpc("Player"), transform.position, transform.rotation);
            // Any ID other than 1 is reset to 0, so the switch check in Update can apply to it.
            MainCharacter.StaticParams.SetCharID (0);
        }
    }

    Transform player;

    int switchByQuestProgress = 3;

    // Update is called once per frame
    void Update()
    {
        // With threshold 3, progress 3 and ID 0 trigger one switch. Switch sets the ID to 1, which
        // stops later frames from switching again.
        if (GTAQuestSystem.inst.GetProgress() >= switchByQuestProgress && MainCharacter.StaticParams.GetCharID() == 0)
            Switch();
    }

    public void Switch()
    {
        // The pose is read before Destroy so the replacement appears where the old character
        // stood.
        Vector3 pos = player.position;
        Quaternion rot = player.rotation;

        Destroy (player.gameObject);

        player = Instantiate (NpcAsset.Instance.GetExactNpc("Player2"), pos, rot);
        MainCharacter.StaticParams.SetCharID (1);
    }
}
