// Stand-in for the analytics service: each event is written to the log instead of being sent.
using UnityEngine;

public static class MediatorUnityAnalytics
{
    public static void TimeCompletionOfTheFirstQuest(int seconds)
    {
        Debug.Log("Analytics: TimeCompletionOfTheFirstQuest " + seconds);
    }

    public static void ActiveBotQuestKillMan()
    {
        Debug.Log("Analytics: ActiveBotQuestKillMan");
    }
}
