/*
 * Kill-quest job. At Start it spawns the NPCs listed in enemies around its position, each walking
 * to a random nearby point. Once a second it checks the player's distance, and within 20 units it
 * makes every enemy attack, once. It also writes the survivor count to the parent quest's enames
 * and completes the quest when none remain, if ifKillAllFinish is set. Surviving enemies are
 * destroyed 30 seconds after this job is.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillEnemiesJob : MonoBehaviour
{
    public List<EnemyItem> enemies;
    /// <summary>
    /// One slot per spawned NPC, in enemies order; a slot reads as null once its NPC is destroyed.
    /// </summary>
    private Transform[] enems;

    private Transform player;
    private BaseQuest bq;
    private bool init = false;
    /// <summary>
    /// Seconds between checks in Update.
    /// </summary>
    private float intrv = 1.0f;
    private float tStamp;
    /// <summary>
    /// When false, the survivor count is still kept, but the quest is not completed here.
    /// </summary>
    public bool ifKillAllFinish = true;

    void Start()
    {
        bq = GetComponentInParent<BaseQuest>();
        player = CharParameters.inst.transform;
        SpawnBots();
    }

    void SpawnBots()
    {
        // Total of all counts: entries of 3 and 2 give 5 slots.
        int numberEnemy = 0;
		foreach(var enemyItem in enemies)
		{
			numberEnemy+= enemyItem.count;
		}

        enems = new Transform[numberEnemy];

		// Start index of the current entry's block: with counts 3 and 2, the first entry fills
		// slots 0 to 2 and the second fills 3 and 4.
		int prevNpcTypesCount = 0;
		foreach(var enemyItems in enemies)
		{
			int count = enemyItems.count;
			
			// random spawn
			if(enemyItems.isRandom)
			{
				for (int i = prevNpcTypesCount; i < prevNpcTypesCount + count; i++)
				{
					// Spawns up to 5 units off on each horizontal axis; the walk target is a
					// separate random point in the same square.
					enems[i] = Instantiate(NpcAsset.Instance.GetRandomNpc(enemyItems.npcType), transform.position + Vector3.forward * Random.Range(-5f, 5f) + Vector3.right * Random.Range(-5f, 5f), new Quaternion());
					enems[i].GetComponent<AIChar>().SetTarget(transform.position + Vector3.forward * Random.Range(-5f, 5f) + Vector3.right * Random.Range(-5f, 5f));
				}
				prevNpcTypesCount+=count;
			}
			// exact spawn
			else
			{
				for (int i = prevNpcTypesCount; i < prevNpcTypesCount + count; i++)
				{
					enems[i] = Instantiate(NpcAsset.Instance.GetExactNpc(enemyItems.keyName), transform.position + Vector3.forward * Random.Range(-5f, 5f) + Vector3.right * Random.Range(-5f, 5f), new Quaternion());
					enems[i].GetComponent<AIChar>().SetTarget(transform.position + Vector3.forward * Random.Range(-5f, 5f) + Vector3.right * Random.Range(-5f, 5f));
				}
				prevNpcTypesCount+=count;
			}
		}
    }

    void Update()
    {
        // tStamp starts at 0, so the first check runs once Time.time reaches one second.
        if (Time.time < tStamp + intrv)
            return;

        tStamp = Time.time;

        if (!init)
        {
            if (Vector3.Distance(player.position, transform.position) < 20)
            {
                // Sent only once, because init is set in the same branch.
                MediatorUnityAnalytics.ActiveBotQuestKillMan();

                for (int i = 0; i < enems.Length; i++)
                {
                    if (enems[i] && enems[i].GetComponent<AIChar>())
                        enems[i].GetComponent<AIChar>().SetAttakedTarget(player);
                }
                init = true;
            }
        }

        // Recomputed from scratch at each check. Starting from the slot count, one is subtracted
        // for each destroyed NPC or NPC without an AIChar: 5 slots with 2 gone gives 3.
        bq.enames = enems.Length;

        for (int i = 0; i < enems.Length; i++)
        {
            if (enems[i] == null)
                bq.enames--;

            else if (enems[i].GetComponent<AIChar>() == null)
                bq.enames--;
        }

        if (!ifKillAllFinish)
            return;

        if (bq.enames <= 0)
        {
            bq.Completed(true);
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < enems.Length; i++)
        {
            if (enems[i] != null)
                Destroy(enems[i].gameObject, 30);
        }
    }
}
