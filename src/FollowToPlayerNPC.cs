/*
 * Makes an NPC follow the player. Start turns off its character movement and AI; once the player
 * is within maxFollowRadius both are turned on, and each frame the AI is steered to a point 1.5
 * units from the player toward the NPC at speed 1. startFollowRadius is used only for the gizmo.
 */
using UnityEngine;

public class FollowToPlayerNPC : MonoBehaviour
{
    public float startFollowRadius;
    public float maxFollowRadius;
    AIChar ai;
    Transform player;
    Transform m_transform;
    UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter tpc;

    private void Awake()
    {
        ai = GetComponent<AIChar>();
        m_transform = transform;
        tpc = GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>();
    }

    // Use this for initialization
    void Start()
    {
        tpc.SetIsStandable(false);
        tpc.enabled = false;
        ai.enabled = false;
        player = CharParameters.inst.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!ai)
        {
            Destroy(this);
            return;
        }

        if (player)
        {
            if (Vector3.Distance(transform.position, player.position) <= maxFollowRadius)
            {
                if (!tpc.enabled)
                {
                    ai.enabled = true;
                    // The ray runs from the player toward the NPC, so with the player at the
                    // origin and the NPC at (10,0,0) the target is (1.5,0,0).
                    Vector3 targ = new Ray(player.position, m_transform.position - player.position).GetPoint(1.5f);
                    ai.SetTarget(targ);
                    tpc.SetIsStandable(true);
                    tpc.enabled = true;
                }
                if (ai.enabled)
                {
                    Vector3 targ = new Ray(player.position, m_transform.position - player.position).GetPoint(1.5f);
                    ai.SetTarget(targ);
                    ai.SpeedCharacter = 1f;
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, startFollowRadius);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, maxFollowRadius);
    }
}
