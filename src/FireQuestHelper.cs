using System.Collections.Generic;
using UnityEngine;

public class FireQuestHelper : MonoBehaviour
{
    List<AIChar> npcs = new List<AIChar>();

    // Use this for initialization
    void Start()
    {
        npcs.AddRange(GetComponentsInChildren<AIChar>());
    }

    private void OnTriggerExit(Collider col)
    {
        // Looks up the AIChar from the collider upward, since the collider may sit on a child.
        var ai = col.GetComponentInParent<AIChar>();
        if (ai && npcs.Contains(ai))
        {
            RemoveNPC(ai);
        }
    }

    void AddNPC(AIChar npc)
    {
        npcs.Add(npc);
    }

    void RemoveNPC(AIChar npc)
    {
        npcs.Remove(npc);
        npc.GetComponent<FollowToPlayerNPC>().enabled = false;
        // Completes the quest once the last NPC has left the trigger.
        if (npcs.Count == 0)
        {
            var bq = GetComponentInParent<BaseQuest>();
            if (bq)
            {
                bq.Completed(true);
                Destroy(gameObject);
            }
        }
    }
}
