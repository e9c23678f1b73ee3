/*
 * Destroys its whole GameObject when any quest completes, whether it succeeded or failed; it only
 * listens while enabled.
 */
using UnityEngine;

public class IsQuestCompleteThenDestroyGO : MonoBehaviour {

	void OnEnable()
	{
		GTAQuestSystem.OnQuestCompleted += QuestComplete;
	}

	void OnDisable()
    {
		GTAQuestSystem.OnQuestCompleted -= QuestComplete;
    }

    void QuestComplete(bool result)
    {
		Destroy(this.gameObject);
	}
}
