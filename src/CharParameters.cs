using UnityEngine;

/// <summary>
/// The player's own parameters: marks the player and holds his inventory.
/// </summary>
public class CharParameters : MonoBehaviour
{
    public static CharParameters inst;
    public int InventarGrenades;
    public int InventarMolotov;

    void Awake()
    {
        inst = this;
    }
}
