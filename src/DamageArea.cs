/*
 * Damages every CharLife inside the trigger at damage units per second, scaled by frame time.
 */
using UnityEngine;

public class DamageArea : MonoBehaviour
{
    public float damage = 0f;


    private void OnTriggerStay(Collider col)
    {
        var charLife = col.GetComponent<CharLife>();
        if (charLife)
            charLife.SetDamage(damage * Time.deltaTime, 1f);
    }
}
