/*
 * Fails the current quest when this object's CharLife or CarLife reaches zero health, checked
 * every frame. It then hides the map marker and disables itself. Completion of any quest destroys
 * the component, and disabling it also hides the marker and unsubscribes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IsDieThenQuestFail : MonoBehaviour
{
    CharLife charLife;
    CarLife carLife;
    IndicateObjOnMap indicateObjOnMap;

    void Awake()
    {
        charLife = GetComponent<CharLife>();
        carLife = GetComponent<CarLife>();
        indicateObjOnMap = GetComponent<IndicateObjOnMap>();
    }

    void Update()
    {
        if (charLife && charLife.lifes <= 0)
        {
            GTAQuestSystem.inst.curQuest.Completed(false);

            if (indicateObjOnMap)
                indicateObjOnMap.enabled = false;

            // Disabling stops Update, so Completed(false) is not repeated on later frames.
            enabled = false;
        }

        if (carLife && carLife.Lifes <= 0)
        {
            GTAQuestSystem.inst.curQuest.Completed(false);

            if (indicateObjOnMap)
                indicateObjOnMap.enabled = false;

            enabled = false;
        }
    }

    void OnEnable()
    {
        GTAQuestSystem.OnQuestCompleted += QuestComplete;
    }

    void OnDisable()
    {
        if (indicateObjOnMap)
            indicateObjOnMap.enabled = false;

        GTAQuestSystem.OnQuestCompleted -= QuestComplete;
    }

    void QuestComplete(bool result)
    {
        // Destroying the component runs OnDisable, which removes this subscription.
        Destroy(this);
    }
}
