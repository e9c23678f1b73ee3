/*
 * Runs a repeating taxi job. ActiveSubQuest spawns a random foot passenger at the next positions
 * entry, and Update drives a stage machine. A car within distanceToCar picks the passenger up by
 * hiding it, and reaching the end marker releases the passenger and pays money as gold. After
 * delayNextCar seconds the next pickup starts, while a destroyed car during a ride fails the
 * parent quest. Enter and exit events from CarEnterBtn.inst keep the car and stage current.
 */
using UnityEngine;
using UnityEngine.Events;

public class TaxiPermanently : MonoBehaviour
{
    private STAGE_QUEST stageQuest;
    private CharLife passenger_charLife;
    private CarLife passenger_Car;
    private Transform tr_playerCar;
    private Transform tr_passenger;
    private AIChar botAIChar;
    private CarEnterBtn carEnterBtn;

    public MiniMapMark taxiMiniMapMark;

    public DataPositions[] positions;

    [SerializeField]
    private float distanceToCar = 5f;  //дистанция между актёром и машиной

    public float delayNextCar = 5f;
    public int money = 100;

    public string idMessageComplite = "GoldEarned";

    /// <summary>
    /// -1 so that the first NextDataPositions call moves to entry 0.
    /// </summary>
    private int indexPosition = -1;
    private bool isWaitNextCar;
    private float lastTimeWaitNextCar;

    private void OnEnable()
    {
        if (CarEnterBtn.inst)
        {
            carEnterBtn = CarEnterBtn.inst;
            carEnterBtn.OnGetInTheCar.AddListener(OnGetInTheCar);
            carEnterBtn.OnGetOutTheCar.AddListener(OnGetOutTheCar);
            ActiveSubQuest();
        }
    }

    private void OnDisable()
    {
        if (carEnterBtn)
        {
            carEnterBtn.OnGetInTheCar.RemoveListener(OnGetInTheCar);
            carEnterBtn.OnGetOutTheCar.RemoveListener(OnGetOutTheCar);
        }
    }

    void Update()
    {
        // OnEnable subscribes only if CarEnterBtn.inst already exists; this catches a singleton
        // that appears later and starts the first pickup then.
        if(CarEnterBtn.inst && !carEnterBtn)
        {
            carEnterBtn = CarEnterBtn.inst;
            carEnterBtn.OnGetInTheCar.AddListener(OnGetInTheCar);
            carEnterBtn.OnGetOutTheCar.AddListener(OnGetOutTheCar);
            ActiveSubQuest();
        }

        // While waiting, no stage logic runs; with delayNextCar 5 at 60 fps that is about 300
        // frames before the next passenger spawns.
        if (isWaitNextCar)
        {
            lastTimeWaitNextCar += Time.deltaTime;

            if(lastTimeWaitNextCar >= delayNextCar)
            {
                lastTimeWaitNextCar = 0;
                isWaitNextCar = false;
                ActiveSubQuest();
            }
            return;
        }

        // A killed passenger is replaced by a new one after delayNextCar seconds.
        if (passenger_charLife.lifes <= 0)
        {
            indexPosition = 0;
            isWaitNextCar = true;
            return;
        }

        // NONE, set by ActiveSubQuest: the passenger walks to its start marker with no attack
        // target, and a car within distanceToCar picks it up.
        if (stageQuest == STAGE_QUEST.NONE)
        {
            taxiMiniMapMark.target = tr_passenger;
            botAIChar.SetTarget(positions[indexPosition].startPosition.transform.position);
            botAIChar.target_for_attake = null;

            if (!positions[indexPosition].startPosition.activeSelf)
                positions[indexPosition].startPosition.SetActive(true);

            if (positions[indexPosition].endPosition.activeSelf)
                positions[indexPosition].endPosition.SetActive(false);

            if (tr_playerCar && Vector3.Distance(tr_passenger.position, tr_playerCar.position) <= distanceToCar)
            {
                tr_passenger.gameObject.SetActive(false);
                stageQuest = STAGE_QUEST.TAKE_PASSENGER;
            }
        }

        // GO_TO_PASSENGER is set when the player enters a car or leaves one mid-ride; the
        // passenger waits by targeting its own position.
        if (stageQuest == STAGE_QUEST.GO_TO_PASSENGER)
        {
            taxiMiniMapMark.target = tr_passenger;
            botAIChar.SetTarget(botAIChar.transform.position);
            botAIChar.target_for_attake = null;

            if (!positions[indexPosition].startPosition.activeSelf)
                positions[indexPosition].startPosition.SetActive(true);

            if (positions[indexPosition].endPosition.activeSelf)
                positions[indexPosition].endPosition.SetActive(false);

            if (tr_playerCar && Vector3.Distance(tr_passenger.position, tr_playerCar.position) <= distanceToCar)
            {
                tr_passenger.gameObject.SetActive(false);
                stageQuest = STAGE_QUEST.TAKE_PASSENGER;
            }
        }



        // These blocks are separate ifs, so a pickup in either block above runs the TAKE_PASSENGER
        // logic in the same frame.
        if (stageQuest == STAGE_QUEST.TAKE_PASSENGER)
        {
            taxiMiniMapMark.target = null;
            if (positions[indexPosition].startPosition.activeSelf)
                positions[indexPosition].startPosition.SetActive(false);
            if (!positions[indexPosition].endPosition.activeSelf)
                positions[indexPosition].endPosition.SetActive(true);
            if (passenger_Car.Lifes <= 0)
            {
                GetComponentInParent<BaseQuest>().Completed(false);
                return;
            }
            if (Vector3.Distance(positions[indexPosition].endPosition.transform.position, tr_playerCar.position) <= distanceToCar)
            {
                GetOutPassenger();
                var indicate = tr_passenger.GetComponent<IndicateObjOnMap>();
                if (indicate)
                {
                    indicate.enabled = false;
                    DestroyImmediate(indicate);
                }
                positions[indexPosition].endPosition.SetActive(false);

                AchievementsManager.AddGold(money);
                if (AchievementsUI.Instance)
                {
                    UINotification.ShowNotification(null, XLocalization.Get(idMessageComplite) + " " + money.ToString(), 3f, false,
                    AchievementsUI.Instance.ShowProfileWindow, UINotificationParameters.TopSmall);
                }

                // The stage stays TAKE_PASSENGER, but the early return in Update keeps it from
                // running again until ActiveSubQuest resets it.
                isWaitNextCar = true;
            }
        }

    }

    /// <summary>
    /// Moves to the next entry and hides every start and end marker; past the last entry it wraps
    /// to 0 and returns false, so with 3 entries index 2 becomes 3 and wraps to 0.
    /// </summary>
    bool NextDataPositions()
    {
        indexPosition++;
        foreach(DataPositions dp in positions)
        {
            dp.startPosition.SetActive(false);
            dp.endPosition.SetActive(false);

        }
        if (indexPosition >= positions.Length)
        {
            indexPosition = 0;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts a pickup: resets the stage, moves to the next entry, spawns the passenger there and
    /// caches its CharLife, transform and AIChar.
    /// </summary>
    void ActiveSubQuest()
    {
        stageQuest = STAGE_QUEST.NONE;
        if (!NextDataPositions())
            indexPosition = 0;

        GameObject spawnedHuman = SpawnHuman(positions[indexPosition].startPosition.transform.position);
        passenger_charLife = spawnedHuman.GetComponent<CharLife>();
        tr_passenger = spawnedHuman.transform;
        botAIChar = spawnedHuman.GetComponent<AIChar>();

        // tr_playerCar may be null here; OnGetInTheCar fills it in when the player enters a car.
        tr_playerCar = CarEnterBtn.inst.GetTargetCar();
        if (tr_playerCar)
            passenger_Car = tr_playerCar.GetComponent<CarLife>();
    }
    void GetOutPassenger()
    {
        var pos = tr_playerCar.position;
        // Random.Range(0, 100) gives 0..99, so 51..99 (49 of 100) puts the passenger 1.5 units to
        // the car's right and 0..50 to its left.
        float side = (Random.Range(0, 100) > 50) ? 1 : -1;
        tr_passenger.position = new Ray(pos, tr_playerCar.right).GetPoint(1.5f * side);
        tr_passenger.gameObject.SetActive(true);
    }

    void OnGetInTheCar(CharLife charLife, CarLife carLife)
    {
        bool isPlayer = charLife.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null;

        if (isPlayer)
        {
            passenger_Car = carLife;
            tr_playerCar = carLife.transform;
            stageQuest = STAGE_QUEST.GO_TO_PASSENGER;
        }
    }

    void OnGetOutTheCar(CharLife charLife, CarLife carLife)
    {
        bool isPlayer = charLife.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null;

        if (isPlayer)
        {
            // Leaving the car mid-ride drops the passenger beside it and goes back to the pickup
            // stage, so it must be picked up again.
            if(stageQuest == STAGE_QUEST.TAKE_PASSENGER)
            {
                GetOutPassenger();
                stageQuest = STAGE_QUEST.GO_TO_PASSENGER;
            }
            passenger_Car = null;
            tr_playerCar = null;
        }
    }

    GameObject SpawnHuman(Vector3 position)
    {
        GameObject randNpc = NpcAsset.Instance.GetRandomNpc(NpcTypes.NpcType.footPassangers).gameObject;
        var go = Instantiate(randNpc);
        go.transform.position = position;
        return go;
    }

    [System.Serializable]
    public class DataPositions
    {
        public GameObject startPosition;
        public GameObject endPosition;
    }

    public enum STAGE_QUEST
    {
        NONE,
        GO_TO_PASSENGER,
        TAKE_PASSENGER,
    }
}
