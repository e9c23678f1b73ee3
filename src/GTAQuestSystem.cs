using UnityEngine;

/// <summary>
/// Runs the scene's missions one at a time: the next one after a success, the same one again after
/// a failure. The number of missions done is saved.
/// </summary>
public class GTAQuestSystem : MonoBehaviour
{
    public static GTAQuestSystem inst;
    public static event System.Action<bool> OnQuestCompleted;

    public BaseQuest[] quests;
    public BaseQuest curQuest;
    bool questEnded;

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        StartQuest();
    }

    void Update()
    {
        // An ended mission destroys itself at the end of its frame; the next one starts after that.
        if (!curQuest)
            StartQuest();
    }

    void StartQuest()
    {
        int progress = GetProgress();
        if (progress < quests.Length)
        {
            questEnded = false;
            curQuest = Instantiate(quests[progress]);
        }
    }

    /// <summary>
    /// Ends the current mission; a second report of the same end is ignored.
    /// </summary>
    public void QuestCompletedInter(bool result)
    {
        if (questEnded)
            return;
        questEnded = true;

        if (result)
            PlayerPrefs.SetInt("QuestProgress", GetProgress() + 1);
        if (OnQuestCompleted != null)
            OnQuestCompleted(result);
    }

    public static int GetCurrentNumberQuest()
    {
        return PlayerPrefs.GetInt("QuestProgress", 0);
    }

    public int GetProgress()
    {
        return GetCurrentNumberQuest();
    }
}
