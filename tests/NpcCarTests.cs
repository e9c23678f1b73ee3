/*
 * Scenario tests for enemies, rescued victims, cars, map marks and the taxi mission, built like
 * the mission tests: objects are made and placed with the World helpers, missions queued with
 * Missions, the scene stepped with Run, and results read from Progress, PlayerPrefs and object
 * state. The constructor calls New before each test. Destroyed objects are checked through
 * Object's bool conversion, while Assert.Null needs GetComponent or Find to return a plain null
 * reference. TaxiScene sets up the shared taxi mission and leaves the passenger and profile
 * objects in fields for the two taxi tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static World;

public class NpcCarTests
{
    public NpcCarTests()
    {
        New();
    }

    [Fact]
    public void EnemiesSpawnAttackWhenThePlayerComesNearAndTheirDeathsComplete()
    {
        var player = Player();
        // The player starts at X(50), away from the gang, so the first checks can see enemies with
        // no target yet.
        player.transform.position = X(50);
        Npcs("Thug", "Boss");
        var quest = Quest("Kill");
        // One random entry with count 2 and one Boss entry with count 1 must give three AIChar
        // objects, each within 7.1 of the origin.
        Make("Gang", quest.transform, typeof(KillEnemiesJob)).GetComponent<KillEnemiesJob>().enemies = new List<EnemyItem>
        {
            new EnemyItem { isRandom = true, count = 2 },
            new EnemyItem { keyName = "Boss", count = 1 }
        };
        Missions(quest);

        Run(1.5f);
        var enemies = Object.FindObjectsOfType<AIChar>();
        Assert.Equal(3, enemies.Length);
        Assert.Contains(enemies, e => e.name == "Boss(Clone)");
        Assert.All(enemies, e => Assert.InRange(e.transform.position.magnitude, 0, 7.1f));
        Assert.All(enemies, e => Assert.Null(e.target_for_attake));
        // Moving the player to X(15) must make every enemy target the player within 1.1 seconds.
        player.transform.position = X(15);
        Run(1.1f);
        Assert.All(enemies, e => Assert.Equal(player.transform, e.target_for_attake));

        // The first two in FindObjectsOfType order die first; the job must wait for the third
        // death before Progress reaches 1.
        foreach (var enemy in enemies.Take(2))
            enemy.GetComponent<CharLife>().SetDamage(100, 1);
        Run(1.1f);
        Assert.Equal(0, Progress);
        enemies[2].GetComponent<CharLife>().SetDamage(100, 1);
        Run(1.1f);
        Assert.Equal(1, Progress);
        // Counting from the first two deaths: 2.2 seconds to here, then 29 more makes 31.2 and the
        // first body must remain; after 2 more (33.2, and 32.1 since the last death) every enemy
        // must be destroyed.
        Run(29);
        Assert.True(enemies[0].gameObject);
        Run(2);
        Assert.All(enemies, e => Assert.False(e.gameObject));
    }

    [Fact]
    public void FireVictimsFollowThePlayerOutAndTheLastOneOutCompletes()
    {
        var player = Player();
        player.transform.position = X(20);
        var quest = Quest("Fire");
        var fire = Make("Fire", quest.transform, typeof(FireQuestHelper));
        Trigger(fire, 5);
        for (int i = 0; i < 2; i++)
        {
            // Two victims, children of the fire, placed at X(0) and X(1), each following within
            // radius 4.
            var npc = Make("Victim", fire.transform, typeof(AIChar), typeof(ThirdPersonCharacter), typeof(Collider), typeof(FollowToPlayerNPC));
            npc.transform.position = X(i);
            npc.GetComponent<FollowToPlayerNPC>().maxFollowRadius = 4;
        }
        Missions(quest);
        Run(1);
        var victims = Object.FindObjectsOfType<FollowToPlayerNPC>();
        // After a second with the player at X(20), the second victim must still stand at X(1) with
        // its AIChar disabled.
        Assert.Equal(X(1), victims[1].transform.position);
        Assert.False(victims[1].GetComponent<AIChar>().enabled);

        player.transform.position = X(3);
        bool firstOutAlone = false;
        // Engine.Frame is called directly so the player can be moved by X(0.1f) before every
        // frame; the loop stops once Progress changes, or after 200 frames.
        for (int frame = 0; frame < 200 && Progress == 0; frame++)
        {
            player.transform.position = player.transform.position + X(0.1f);
            Engine.Frame(0.1f);
            // Records a frame where victims[1] has stopped following while victims[0] still
            // follows and the mission is not done, so one victim alone never completes it.
            firstOutAlone |= !victims[1].enabled && victims[0].enabled && Progress == 0;
        }
        Assert.True(firstOutAlone);
        Assert.Equal(1, Progress);
    }

    [Fact]
    public void LeavingTheAreaOnFootOrInTheCarCompletes()
    {
        var player = Player();
        var car = Car(2);
        var area = Quest("Area");
        Trigger(area.gameObject, 5);
        area.gameObject.AddComponent<LiveAreaJob>();
        // The same quest is queued twice, so the second mission reuses the area: it is left once
        // on foot and once in the car.
        Missions(area, area);
        Run(0.2f);

        // Walking to X(10) must leave the area and complete the first mission.
        player.transform.position = X(10);
        Run(0.2f);
        Assert.Equal(1, Progress);
        player.transform.position = X(1);
        Run(0.2f);
        // From X(1) the click must put the player in the car: the player object goes inactive and
        // the button's target is the car.
        CarEnterBtn.inst.OnClick();
        Assert.False(player.activeSelf);
        Assert.Equal(car.transform, CarEnterBtn.inst.GetTargetCar());
        // Sitting in the car inside the area keeps Progress at 1; driving it to X(10) completes
        // the second mission.
        Run(0.2f);
        Assert.Equal(1, Progress);
        car.transform.position = X(10);
        Run(0.2f);
        Assert.Equal(2, Progress);
    }

    [Fact]
    public void PursuerChasesThePlayerOrHisCarUntilHeGetsAway()
    {
        var player = Player();
        var car = Car(2);
        var dialog = Make("Dialog", prefabs);
        Make("Distance", dialog.transform, typeof(Slider));
        var quest = Quest("Escape");
        var chase = Make("Pursuer", quest.transform, typeof(RCC_CarControllerV3), typeof(RCC_AICarController), typeof(BreakAwayFromPersecution))
            .GetComponent<BreakAwayFromPersecution>();
        chase.dialogWindow = dialog.transform;
        chase.distanceToEscape = 20;
        chase.offset = X(5);
        Missions(quest);

        // The stub Slider clamps value to maxValue, 1 by default, so reading 5 (to three decimals)
        // here and 7 later means the pursuit code raised maxValue before setting value.
        Run(0.3f);
        var pursuer = GameObject.Find("Pursuer");
        var slider = Object.FindObjectOfType<Slider>();
        Assert.True(pursuer.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal(player.transform, pursuer.GetComponent<RCC_AICarController>().target);
        Assert.Equal(5, slider.value, 3);

        // Entering the car must switch the pursuer's target from the player to the car.
        CarEnterBtn.inst.OnClick();
        Run(0.1f);
        Assert.Equal(car.transform, pursuer.GetComponent<RCC_AICarController>().target);
        Assert.Equal(7, slider.value, 3);
        // X(14) keeps the mission running and X(16) completes it, so the escape check falls
        // between those two car positions; the slider is destroyed at the end.
        car.transform.position = X(14);
        Run(0.1f);
        Assert.Equal(0, Progress);
        car.transform.position = X(16);
        Run(0.1f);
        Assert.Equal(1, Progress);
        Assert.False(slider);
    }

    [Fact]
    public void DamagedCarStopsAndDropsAnAttackerAndItsWreckCompletes()
    {
        var player = Player();
        var quest = Quest("Stop");
        quest.transform.position = X(10);
        var car = Make("Target car", quest.transform, typeof(RCC_AICarController), typeof(IsDamageThenStopCar));
        car.transform.position = X(10);
        car.GetComponent<IsDamageThenStopCar>().goPrefabNPS = Make("Driver", prefabs, typeof(AIChar), typeof(CharLife));
        Missions(quest);
        Run(0.2f);
        var copy = GameObject.Find("Target car");
        var controller = copy.GetComponent<RCC_CarControllerV3>();
        // The test drives the car itself by starting the engine and setting gas to 1.
        controller.engineRunning = true;
        controller.gasInput = 1;

        // 481 keeps control and 480 stops the car, so the damage threshold lies between those two
        // values.
        copy.GetComponent<CarLife>().Lifes = 481;
        Run(0.1f);
        Assert.True(controller.canControl);
        copy.GetComponent<CarLife>().Lifes = 480;
        Run(0.1f);
        // Once stopped: engine off, no control, rigidbody asleep, gas 0 and the AI controller
        // gone, which Assert.Null only sees if GetComponent returns a plain null.
        Assert.False(controller.engineRunning);
        Assert.False(controller.canControl);
        Assert.True(controller.sleepingRigid);
        Assert.Equal(0, controller.gasInput);
        Assert.Null(copy.GetComponent<RCC_AICarController>());
        // The dropped driver must stand 1 from X(10) (to three decimals) and attack the player.
        var driver = Object.FindObjectOfType<AIChar>();
        Assert.Equal(1, Vector3.Distance(driver.transform.position, X(10)), 3);
        Assert.Equal(player.transform, driver.target_for_attake);

        // Half a second later there is still one AIChar, so the driver is dropped only once; only
        // Lifes 0 completes the mission.
        Run(0.5f);
        Assert.Single(Object.FindObjectsOfType<AIChar>());
        Assert.Equal(0, Progress);
        copy.GetComponent<CarLife>().Lifes = 0;
        Run(0.1f);
        Assert.Equal(1, Progress);
    }

    [Fact]
    public void ObjectsTakeFreeMapMarksAndFreeThem()
    {
        var marks = new[] { Make("Mark", null, typeof(MiniMapMark)), Make("Mark", null, typeof(MiniMapMark)) }
            .Select(m => m.GetComponent<MiniMapMark>()).ToArray();
        var a = Make("A", null, typeof(IndicateObjOnMap));
        a.transform.position = X(4);
        var b = Make("B", null, typeof(IndicateObjOnMap));
        var c = Make("C", null, typeof(IndicateObjOnMap));
        // No Run is needed: AddComponent on an active object wakes the component at once, so A and
        // B take the two free marks during Make and C, the third, gets none.
        Assert.Equal(a.transform, marks[0].target);
        Assert.Equal(b.transform, marks[1].target);
        Assert.Null(c.GetComponent<IndicateObjOnMap>().Mark);
        // After a frame the first mark must have moved to A's X(4).
        Run(0.1f);
        Assert.Equal(X(4), marks[0].transform.position);

        // SetActive calls Engine.Refresh at once, so A's mark is freed without a Run; turning C
        // off and on again lets C take that freed first mark.
        a.SetActive(false);
        Assert.Null(marks[0].target);
        c.SetActive(false);
        c.SetActive(true);
        Assert.Equal(c.transform, marks[0].target);
        // Object.Destroy only queues B with Time.time + 0, so its mark is freed after the next
        // Run, not at this call.
        Object.Destroy(b);
        Run(0.1f);
        Assert.Null(marks[1].target);
    }

    GameObject passenger, profile;

    /// <summary>
    /// Builds the taxi mission: a Passenger template, a hidden profile window held by
    /// AchievementsUI, a map mark, a 2-second delay between fares and two routes, from X(20) to
    /// X(60) and from X(-20); the first fare must wait at X(20), then the car button is clicked and
    /// the car moved to X(17).
    /// </summary>
    void TaxiScene(GameObject car)
    {
        Player();
        Npcs("Passenger");
        profile = Make("Profile", null);
        profile.SetActive(false);
        Make("Achievements", null, typeof(AchievementsUI)).GetComponent<AchievementsUI>().profileWindow = profile;
        var quest = Quest("Taxi");
        var taxi = Make("Taxi", quest.transform, typeof(TaxiPermanently)).GetComponent<TaxiPermanently>();
        taxi.taxiMiniMapMark = Make("Mark", null, typeof(MiniMapMark)).GetComponent<MiniMapMark>();
        taxi.delayNextCar = 2;
        taxi.positions = new[] { 20, -20 }.Select(x => new TaxiPermanently.DataPositions
        {
            startPosition = Make("From", quest.transform),
            endPosition = Make("To", quest.transform)
        }).ToArray();
        taxi.positions[0].startPosition.transform.position = X(20);
        taxi.positions[0].endPosition.transform.position = X(60);
        taxi.positions[1].startPosition.transform.position = X(-20);
        Missions(quest);
        Run(0.2f);
        passenger = GameObject.Find("Passenger(Clone)");
        Assert.Equal(X(20), passenger.transform.position);

        CarEnterBtn.inst.OnClick();
        car.transform.position = X(17);
        Run(0.2f);
    }

    [Fact]
    public void TaxiFareBoardsRidesPaysAndTheNextOneFollows()
    {
        var car = Car(2);
        TaxiScene(car);
        // With the car at X(17), 3 short of the fare, the passenger must have boarded and gone
        // inactive.
        Assert.False(passenger.activeSelf);

        // At X(58), 2 short of the X(60) end, the passenger must get out 1.3 to 1.7 from that
        // point, 100 gold is paid and the notification text matches.
        car.transform.position = X(58);
        Run(0.2f);
        Assert.True(passenger.activeSelf);
        Assert.InRange(Vector3.Distance(passenger.transform.position, X(58)), 1.3f, 1.7f);
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Gold earned 100", Object.FindObjectOfType<UINotification>().GetComponent<Text>().text);
        // A click and one frame must open the profile window held by AchievementsUI.
        Engine.Click();
        Run(0.1f);
        Assert.True(profile.activeSelf);

        // 2.1 passes delayNextCar 2: the last AIChar found must be a new fare at X(-20), with the
        // map mark on it.
        Run(2.1f);
        var next = Object.FindObjectsOfType<AIChar>().Last();
        Assert.NotEqual(passenger, next.gameObject);
        Assert.Equal(X(-20), next.transform.position);
        Assert.Equal(next.transform, Object.FindObjectOfType<MiniMapMark>().target);

        // When a fare dies, another one must follow within 2.3 seconds and take the map mark.
        next.GetComponent<CharLife>().SetDamage(100, 1);
        Run(2.3f);
        var another = Object.FindObjectsOfType<AIChar>().Last();
        Assert.NotEqual(passenger, another.gameObject);
        Assert.Equal(another.transform, Object.FindObjectOfType<MiniMapMark>().target);
    }

    [Fact]
    public void TaxiPassengerGetsOutWithThePlayerAndLosingTheCarFails()
    {
        var car = Car(2);
        TaxiScene(car);
        // The running fare is kept so the test can check that losing the car destroys it.
        var fare = GTAQuestSystem.inst.curQuest;

        // Another click leaves the car: the passenger gets out and the player object is active;
        // the next click gets back in and the passenger goes inactive again.
        CarEnterBtn.inst.OnClick();
        Assert.True(passenger.activeSelf);
        Assert.True(CharParameters.inst.gameObject.activeSelf);
        CarEnterBtn.inst.OnClick();
        Run(0.2f);
        Assert.False(passenger.activeSelf);

        // With the car's Lifes at 0 the fare must be destroyed while Progress stays 0, so the
        // mission failed.
        car.GetComponent<CarLife>().Lifes = 0;
        Run(0.2f);
        Assert.False(fare);
        Assert.Equal(0, Progress);
    }
}
