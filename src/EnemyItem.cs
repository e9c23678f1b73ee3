/*
 * Serializable spawn entry for KillEnemiesJob: how many NPCs to spawn, picked either at random by
 * npcType or exactly by keyName.
 */
using UnityEngine;

[System.Serializable]
public class EnemyItem
{
    public NpcTypes.NpcType npcType;
    public int count;
    public bool isRandom;
    public string keyName;
}
