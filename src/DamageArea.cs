using UnityEngine;

public class DamageArea : MonoBehaviour
{
    public float damage = 0f;


    private void OnTriggerStay(Collider col)
    {
        var dam = col.GetComponent<CharLife>();
        if (dam)
            dam.SetDamage(damage * Time.deltaTime, 1f);
    }
}
