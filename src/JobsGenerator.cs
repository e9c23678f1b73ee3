using UnityEngine;

/// <summary>
/// Hands out street jobs one at a time, in turn from its job prefabs, and pays gold for each one
/// completed.
/// </summary>
public class JobsGenerator : MonoBehaviour
{
    public static JobsGenerator inst;
    public GameObject[] jobs;
    public int gold = 100;
    int index = -1;
    GameObject curJob;

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        NextJob();
    }

    public void Complete()
    {
        Destroy(curJob);
        AchievementsManager.AddGold(gold);
        NextJob();
    }

    void NextJob()
    {
        index = (index + 1) % jobs.Length;
        curJob = Instantiate(jobs[index], transform.position, transform.rotation);
    }
}
