using UnityEngine;

/// <summary>
/// A character's life. Every hit is told to the character's scripts as OnDamge; at zero the
/// character is dead and its AI is removed.
/// </summary>
public class CharLife : MonoBehaviour
{
    public float MaxLife = 100f;
    public float lifes = 100f;

    public void SetDamage(float damage, float factor)
    {
        // A dead character takes no more hits.
        if (lifes <= 0)
            return;

        lifes = System.Math.Max(lifes - damage * factor, 0f);
        SendMessage("OnDamge", SendMessageOptions.DontRequireReceiver);

        if (lifes <= 0)
        {
            AIChar ai = GetComponent<AIChar>();
            if (ai)
                Destroy(ai);
        }
    }

    /// <summary>
    /// Sent by GameOverTrigger: the character drowns.
    /// </summary>
    void OnEnterInWater()
    {
        SetDamage(lifes, 1f);
    }
}
