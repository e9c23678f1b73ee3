using UnityEngine;

/// <summary>
/// An NPC's brain: walks to its target point, or, with target_for_attake set, runs at that target
/// and hurts it while within reach.
/// </summary>
public class AIChar : MonoBehaviour
{
    public float SpeedCharacter = 1f;
    public float attakeDistance = 1.5f;
    // Life taken from the attacked target a second.
    public float damage = 10f;
    public Transform target_for_attake;
    Vector3? target;

    public void SetTarget(Vector3 pos)
    {
        target = pos;
    }

    public void SetAttakedTarget(Transform attakedTarget)
    {
        target_for_attake = attakedTarget;
    }

    void Update()
    {
        if (target_for_attake)
        {
            if (Vector3.Distance(transform.position, target_for_attake.position) > attakeDistance)
            {
                transform.position = Vector3.MoveTowards(transform.position, target_for_attake.position, SpeedCharacter * Time.deltaTime);
            }
            else
            {
                CharLife life = target_for_attake.GetComponent<CharLife>();
                if (life)
                    life.SetDamage(damage * Time.deltaTime, 1f);
            }
        }
        else if (target.HasValue)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.Value, SpeedCharacter * Time.deltaTime);
        }
    }
}
