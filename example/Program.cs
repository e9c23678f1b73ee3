// The start: builds a small scene as the engine's editor would (a camera, the player, the mission
// system with one find-item mission), walks the player to the pickup and prints how it ended.
using System;
using UnityEngine;

new GameObject("Camera", typeof(Camera));
var player = new GameObject("Player", typeof(CharParameters), typeof(CharLife), typeof(Collider));

// Prefabs sit under an inactive holder, so nothing in them runs until a copy is made.
var prefabs = new GameObject("Prefabs");
prefabs.SetActive(false);
var mission = new GameObject("Find the grenades");
mission.transform.SetParent(prefabs.transform);
var quest = mission.AddComponent<BaseQuest>();
quest.gold = 150;
quest.time = 60f;
var pickup = new GameObject("Grenades");
pickup.transform.SetParent(mission.transform);
pickup.transform.position = new Vector3(10, 0, 0);
pickup.AddComponent<Collider>().isTrigger = true;
pickup.AddComponent<FindItemJob>().typeItem = FindItemJob.TYPE_ITEM.GRENADES;

new GameObject("Missions", typeof(GTAQuestSystem)).GetComponent<GTAQuestSystem>().quests = new[] { quest };
bool? result = null;
GTAQuestSystem.OnQuestCompleted += success => result = success;

for (int frame = 0; frame < 200 && result == null; frame++)
{
    player.transform.position = player.transform.position + Vector3.right * 0.1f;
    Engine.Frame(0.1f);
}
Console.WriteLine("Mission " + (result == true ? "completed" : "failed") + " at " + Time.time.ToString("0.0") + " s");
Console.WriteLine("Grenades: " + CharParameters.inst.InventarGrenades);
Console.WriteLine("Gold: " + PlayerPrefs.GetInt("Gold"));
