using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

// The scene and the scripts' singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the tests' scenes through the host API, as the engine's editor would.
/// </summary>
static class World
{
    /// <summary>An inactive holder: nothing under it runs until a copy is made.</summary>
    public static Transform prefabs;

    /// <summary>A fresh scene with the prefab holder and the camera on its car-camera rig.</summary>
    public static void New()
    {
        Engine.Clear();
        prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        Make("Camera", Make("CameraRig", null, typeof(RCC_Camera)).transform, typeof(Camera));
    }

    /// <summary>Components are added once the object is in place, as a scene loads them.</summary>
    public static GameObject Make(string name, Transform parent, params System.Type[] types)
    {
        var g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent);
        foreach (System.Type type in types)
            g.AddComponent(type);
        return g;
    }

    public static GameObject Player()
    {
        return Make("Player", null, typeof(CharParameters), typeof(CharLife), typeof(Collider), typeof(ThirdPersonUserControl));
    }

    public static GameObject Car(float x)
    {
        var car = Make("Car", null, typeof(CarLife), typeof(Collider));
        car.transform.position = X(x);
        Make("CarButton", null, typeof(CarEnterBtn));
        return car;
    }

    /// <summary>A mission prefab with no time limit.</summary>
    public static BaseQuest Quest(string name)
    {
        var quest = Make(name, prefabs, typeof(BaseQuest)).GetComponent<BaseQuest>();
        quest.time = 0;
        return quest;
    }

    public static void Missions(params BaseQuest[] quests)
    {
        Make("Missions", null, typeof(GTAQuestSystem)).GetComponent<GTAQuestSystem>().quests = quests;
    }

    public static int Progress { get { return GTAQuestSystem.GetCurrentNumberQuest(); } }

    public static NpcAsset Npcs(params string[] keys)
    {
        var asset = Make("Npcs", null, typeof(NpcAsset)).GetComponent<NpcAsset>();
        asset.npcs = new List<NpcAsset.Npc>();
        foreach (string key in keys)
            asset.npcs.Add(new NpcAsset.Npc { keyName = key, prefab = Make(key, prefabs, typeof(AIChar), typeof(CharLife)).transform });
        return asset;
    }

    public static void Trigger(GameObject g, float radius)
    {
        var c = g.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = true;
    }

    public static Vector3 X(float x)
    {
        return new Vector3(x, 0, 0);
    }

    public static void Run(float seconds)
    {
        for (float t = 0.05f; t < seconds; t += 0.1f)
            Engine.Frame(0.1f);
    }
}
