using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's catalogue of NPC prefabs, each with its key name and type.
/// </summary>
public class NpcAsset : MonoBehaviour
{
    public static NpcAsset Instance;
    public List<Npc> npcs;

    void Awake()
    {
        Instance = this;
    }

    public Transform GetRandomNpc(NpcTypes.NpcType npcType)
    {
        List<Npc> ofType = npcs.FindAll(npc => npc.npcType == npcType);
        return ofType[Random.Range(0, ofType.Count)].prefab;
    }

    public Transform GetExactNpc(string keyName)
    {
        return npcs.Find(npc => npc.keyName == keyName).prefab;
    }

    [System.Serializable]
    public class Npc
    {
        public string keyName;
        public NpcTypes.NpcType npcType;
        public Transform prefab;
    }
}
