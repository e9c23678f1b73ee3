/*
 * Turns a quest car into a stopped target. Each frame it checks CarLife health. At or below
 * minHealth it kills the engine, removes the AI driver and spawns an NPC beside the car who
 * attacks the player. At zero health it completes the current quest, and any quest completion
 * removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(CarLife))]
[RequireComponent(typeof(RCC_CarControllerV3))]
public class IsDamageThenStopCar : MonoBehaviour 
{
    public GameObject goPrefabNPS;
    CarLife carLife;
    private RCC_AICarController m_RCC_AICarController;
    /// <summary>
    /// Compared with CarLife.Lifes; at or below this value the car is stopped.
    /// </summary>
    public float minHealth = 480;

    void Awake()
    {
        carLife = GetComponent<CarLife>();
    }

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
        Destroy(this);
    }

    void Update()
    {
        OnDamge();	
    }

    void OnDamge()
    {
        if (carLife.Lifes <= minHealth)
        {
            // Looked up lazily. After the AI controller is destroyed below, later lookups find
            // nothing, so the stop and the NPC spawn happen only once.
            if (!m_RCC_AICarController)
            {
                m_RCC_AICarController = GetComponent<RCC_AICarController>();
            }
            if (m_RCC_AICarController)
            {
                RCC_CarControllerV3 carController = GetComponent<RCC_CarControllerV3>();

                if (carController)
                {
                    carController.KillOrStartEngine();
                    carController.canControl = false;
                    carController.sleepingRigid = true;
                    carController.steerInput = 0f;
                    carController.gasInput = 0f;
                }
                if (m_RCC_AICarController)
                {
                    Destroy(m_RCC_AICarController);
                    // RequireComponent keeps RCC_CarControllerV3 on this object.
                    carController.AIController = false;
                    carController.steerInput = 0f;
                    carController.gasInput = 0f;
                }
                if (goPrefabNPS)
                {
                    Vector3 pos = transform.root.position;
                    // Random.Range(0, 100) on ints gives 0 to 99. Values 51 to 99 (49 of 100)
                    // place the NPC one unit to the root's right; all others place it to the left.
                    Vector3 newPos = pos + (Random.Range(0, 100) > 50 ? transform.root.right : -transform.root.right);
                    GameObject npc = Instantiate(goPrefabNPS);
                    npc.transform.position = newPos;

                    AIChar ai = npc.GetComponent<AIChar>();
                    ai.SpeedCharacter = 1;
                    // The NPC walks at speed 1 and targets the player.
                    ai.SetAttakedTarget(CharParameters.inst.transform);
                }
            }

        }

        if (carLife.Lifes <= 0)
        {
			// A destroyed car counts as success here, unlike in IsDieThenQuestFail.
			GTAQuestSystem.inst.curQuest.Completed(true);
		}
    }
}
