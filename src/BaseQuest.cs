/*
 * Runs one quest's lifetime on its own GameObject. A countdown fails the quest when time runs out,
 * and job components call Completed with a result. Completed reports to GTAQuestSystem and
 * destroys the quest object. On success it also grants gold and XP and shows an ending comic.
 */
using UnityEngine;

public class BaseQuest : MonoBehaviour
{
    public enum QuestType
    {
        none,
        complex,

        custom,
        taxi,
        kill_man,
        buy_item,
        racing,
        save_from_fire,
        goto_eatery,
        goto_cinema,
        hold_position,
        find_item,
        stop_car,
        steal_car,
        escape,
        burn,
        goto_point
    }
    public string name = "test";
    public string descr = "test";
    public string ending_text = "test";
    public int enames;
    public int gold;
    public int xp;
    /// <summary>
    /// Seconds left. A value of 0 or less at Start turns the countdown off, because Update only
    /// counts down while startTime is positive.
    /// </summary>
    public float time = 100f;
    public Sprite icon;
    public Transform endingComix;
    public QuestType questType;

    private float startTime;
    public int TimeStartQuest;


    void Start()
    {
        startTime = time;
        // Stored as whole seconds of unscaled time, so time spent with timeScale at 0 still counts
        // toward the first-quest duration sent in Completed.
        TimeStartQuest = (int)Time.unscaledTime;
    }

    void Update()
    {
        if (startTime > 0)
        {
            time -= Time.deltaTime;
            if (time < 0)
            {
                GTAQuestSystem.inst.QuestCompletedInter(false);
                Destroy(this.gameObject);
            }
        }
    }

    public void Completed(bool result)
    {
        if (GTAQuestSystem.GetCurrentNumberQuest() == 0)
        {
            // Elapsed whole seconds since Start: a quest started at 12 s and completed at 95 s
            // sends 83.
            MediatorUnityAnalytics.TimeCompletionOfTheFirstQuest((int)Time.unscaledTime - TimeStartQuest);
        }

        GTAQuestSystem.inst.QuestCompletedInter(result);
        // Destroy takes effect at the end of the frame, so the reward code below still runs.
        Destroy(this.gameObject);

        if (result)
        {
            AchievementsManager.AddGold(gold);
            if (xp > 0) AchievementsManager.AddXP(xp);

            if (endingComix)
            {
                Transform inst = Instantiate(endingComix);

                // Parenting to the user panel with unit scale and zero offsets stretches the comic
                // to fill the panel's rect.
                inst.SetParent(GameMenu.Instance.userPanel.transform);
                inst.GetComponent<RectTransform>().localScale = Vector3.one;

                inst.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                inst.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            }
        }
    }

    void Work()
    {
    }
}
