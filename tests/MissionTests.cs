/*
 * Each test builds a small scene with the World helpers (Make, Quest, Player, Trigger), queues
 * missions with Missions, steps the scene with Run and then checks Progress, PlayerPrefs, whether
 * objects are active and whether they are destroyed. The constructor calls New, and xUnit creates
 * a new instance of the class for each test, so New runs before every one. Assert.True and
 * Assert.False on scene objects go through Object's bool conversion, which turns false once an
 * object is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

public class MissionTests
{
    public MissionTests()
    {
        New();
    }

    [Fact]
    public void TimedOutMissionRepeatsAndSuccessPaysShowsComicAndGoesOn()
    {
        var panel = Make("UserPanel", null);
        Make("Menu", null, typeof(GameMenu)).GetComponent<GameMenu>().userPanel = panel;
        var comix = new GameObject("Comix", typeof(RectTransform));
        comix.transform.SetParent(prefabs);
        // The template gets scale 2 and offsetMax (5, 5) so that the later checks for one and zero
        // on the shown copy can only pass if that copy has them reset.
        comix.transform.localScale = Vector3.one * 2;
        ((RectTransform)comix.transform).offsetMax = new Vector2 { x = 5, y = 5 };
        var first = Quest("First");
        first.time = 2;
        first.gold = 50;
        first.xp = 20;
        first.endingComix = comix.transform;
        Missions(first, Quest("Second"));
        int ends = 0;
        // The lambda ignores its argument, so a timeout and a success each add one to ends.
        GTAQuestSystem.OnQuestCompleted += result => ends++;
        var log = new System.IO.StringWriter();
        // Debug.Log in the stub writes through Console.WriteLine, so redirecting Console here lets
        // the last Contains check read what the mission code logged.
        System.Console.SetOut(log);

        // first.time is 2, so 2.5 passes the limit: the test expects one ended mission, no
        // progress and a fresh copy of First running.
        Run(2.5f);
        Assert.Equal(1, ends);
        Assert.Equal(0, Progress);
        Assert.Equal("First(Clone)", GTAQuestSystem.inst.curQuest.gameObject.name);

        // Success is reported both on the running copy and through QuestCompletedInter; after a
        // short Run, ends is 2, Progress is 1, 50 gold and 20 XP are in PlayerPrefs and Second is
        // running.
        GTAQuestSystem.inst.curQuest.Completed(true);
        GTAQuestSystem.inst.QuestCompletedInter(true);
        Run(0.2f);
        Assert.Equal(2, ends);
        Assert.Equal(1, Progress);
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(20, PlayerPrefs.GetInt("XP"));
        // The panel's first child is taken as the shown comic; scale 1 and zero offsetMax differ
        // from the template's 2 and (5, 5).
        var shown = (RectTransform)panel.transform.GetChild(0);
        Assert.Equal(Vector3.one, shown.localScale);
        Assert.Equal(Vector2.zero, shown.offsetMax);
        Assert.Equal("Second(Clone)", GTAQuestSystem.inst.curQuest.gameObject.name);
        Assert.Contains("TimeCompletionOfTheFirstQuest", log.ToString());
    }

    [Fact]
    public void PickupsFillTheInventoryInTurnAndTheLastCompletes()
    {
        var player = Player();
        var quest = Quest("Find");
        var grenades = Make("Grenades", quest.transform, typeof(FindItemJob));
        var molotov = Make("Molotov", quest.transform, typeof(FindItemJob));
        Trigger(grenades, 1);
        Trigger(molotov, 1);
        grenades.transform.position = X(5);
        molotov.transform.position = X(-5);
        // Molotov starts inactive, so standing on it before the grenades are taken must give
        // nothing.
        molotov.SetActive(false);
        var job = grenades.GetComponent<FindItemJob>();
        job.typeItem = FindItemJob.TYPE_ITEM.GRENADES;
        job.itemCount = 4;
        job.next_obj = molotov;
        molotov.GetComponent<FindItemJob>().typeItem = FindItemJob.TYPE_ITEM.MOLOTOV;
        Missions(quest);
        Run(0.2f);

        // Standing at X(-5) on the inactive Molotov leaves the molotov count at 0.
        player.transform.position = X(-5);
        Run(0.2f);
        Assert.Equal(0, CharParameters.inst.InventarMolotov);
        player.transform.position = X(5);
        // The grenade pickup must give itemCount 4 and remove Grenades from Find, which skips
        // inactive objects, without finishing the mission, since next_obj leads on to Molotov.
        Run(0.2f);
        Assert.Equal(4, CharParameters.inst.InventarGrenades);
        Assert.False(GameObject.Find("Grenades"));
        Assert.Equal(0, Progress);
        // Molotov's itemCount is never set here, so the expected 10 comes from its own value; as
        // the last item it completes the mission.
        player.transform.position = X(-5);
        Run(0.2f);
        Assert.Equal(10, CharParameters.inst.InventarMolotov);
        Assert.Equal(1, Progress);
    }

    [Fact]
    public void HoldingThePositionCompletesAndLeavingResetsIt()
    {
        var player = Player();
        player.transform.position = X(20);
        var quest = Quest("Hold");
        var area = Make("Area", quest.transform, typeof(HoldThePos));
        Trigger(area, 3);
        area.GetComponent<HoldThePos>().time = 3;
        Make("Label", quest.transform, typeof(TextMesh));
        Missions(quest);
        // The player starts at X(20), away from the area, while the mission starts.
        Run(0.2f);
        var label = Object.FindObjectOfType<TextMesh>();

        // After 1.5 of the 3 seconds inside, the label must read 1.
        player.transform.position = X(0);
        Run(1.5f);
        Assert.Equal("1", label.text);
        // Stepping out must clear the label.
        player.transform.position = X(20);
        Run(0.2f);
        Assert.Equal("", label.text);
        // Without a reset on leaving, 1.5 + 2.5 = 4 seconds would pass the limit of 3 and
        // complete; Progress staying 0 proves the reset, and one more second (3.5 since re-entry)
        // completes it.
        player.transform.position = X(0);
        Run(2.5f);
        Assert.Equal(0, Progress);
        Run(1);
        Assert.Equal(1, Progress);
    }

    [Fact]
    public void DamageAreaHurtsWhileInsideDownToDeath()
    {
        var victim = Make("Victim", null, typeof(CharLife), typeof(AIChar), typeof(Collider));
        var area = Make("Fire", null, typeof(DamageArea));
        Trigger(area, 2);
        area.GetComponent<DamageArea>().damage = 10;

        // After 2 seconds in an area with damage 10 the victim must be near 81 and keep its
        // AIChar; 10 more seconds must bring it to 0 and remove the AIChar.
        Run(2);
        Assert.InRange(victim.GetComponent<CharLife>().lifes, 80.9f, 81.1f);
        Assert.NotNull(victim.GetComponent<AIChar>());
        Run(10);
        Assert.Equal(0, victim.GetComponent<CharLife>().lifes);
        // Assert.Null takes an object, so it checks the plain reference, not Object's == for
        // destroyed objects: GetComponent must stop returning the AIChar.
        Assert.Null(victim.GetComponent<AIChar>());
    }

    [Fact]
    public void DeathCompletesOrFailsTheMissionAndAnyEndRemovesMarkedObjects()
    {
        // Marked sits outside both quests and is expected to be removed when a mission ends.
        var marked = Make("Marked", null, typeof(IsQuestCompleteThenDestroyGO));
        var hunt = Quest("Hunt");
        Make("Target", hunt.transform, typeof(IsDieThenQuestComplete));
        var escort = Quest("Escort");
        Make("Ally", escort.transform, typeof(CharLife), typeof(IsDieThenQuestFail));
        Missions(hunt, escort);
        Run(0.2f);

        var target = GameObject.Find("Target").GetComponent<CharLife>();
        // Two hits of 50: after the first, Progress stays 0 and Marked lives; after the second the
        // hunt completes and Marked is destroyed.
        target.SetDamage(50, 1);
        Run(0.2f);
        Assert.Equal(0, Progress);
        Assert.True(marked);
        target.SetDamage(50, 1);
        Run(0.2f);
        Assert.Equal(1, Progress);
        Assert.False(marked);

        // Kept before the ally dies, so the test can check that this copy of Escort is destroyed.
        var escortCopy = GTAQuestSystem.inst.curQuest;
        GameObject.Find("Ally").GetComponent<CharLife>().SetDamage(500, 1);
        Run(0.2f);
        // A failed mission leaves Progress at 1, destroys the running copy and starts a fresh copy
        // of Escort.
        Assert.Equal(1, Progress);
        Assert.False(escortCopy);
        Assert.Equal("Escort(Clone)", GTAQuestSystem.inst.curQuest.gameObject.name);
    }

    [Fact]
    public void CutSceneTakesOverThenRestoresAndLeavesItsMarkedChildren()
    {
        var player = Player();
        var panel = Make("UserPanel", null);
        Make("Menu", null, typeof(GameMenu)).GetComponent<GameMenu>().userPanel = panel;
        var music = Make("MMusic", null, typeof(AudioSource)).GetComponent<AudioSource>();
        var questPanel = Make("QuestPanel", null);
        Make("Quests", null, typeof(QuestSystem));
        var scene = Make("CutScene", null);
        Make("Exit", scene.transform, typeof(PlayerPosMarker)).transform.position = X(10);
        var prop = Make("Prop", scene.transform, typeof(DontDestroyCatSceneObject));
        var cut = scene.AddComponent<CatSceneLife>();
        cut.timeLife = 5;
        // CutSceneUI is made under prefabs; its copy is expected under QuestPanel while the scene
        // runs.
        cut.QuestUI = Make("CutSceneUI", prefabs);

        // Within 0.1 seconds the cut scene must hide the user panel and the player and disable the
        // music.
        Run(0.1f);
        Assert.False(panel.activeSelf);
        Assert.False(music.enabled);
        Assert.False(player.activeSelf);
        Assert.Equal(questPanel.transform, GameObject.Find("CutSceneUI(Clone)").transform.parent);

        // 5.5 passes timeLife 5: everything hidden comes back, the player stands at the Exit
        // marker's X(10), the scene and its UI copy are gone, and Prop, marked with
        // DontDestroyCatSceneObject, survives with no parent.
        Run(5.5f);
        Assert.True(panel.activeSelf);
        Assert.True(music.enabled);
        Assert.True(player.activeSelf);
        Assert.Equal(X(10), player.transform.position);
        Assert.False(scene);
        // GameObject.Find only matches objects active in the hierarchy, so this null holds whether
        // the copy was removed or only hidden.
        Assert.Null(GameObject.Find("CutSceneUI(Clone)"));
        Assert.True(prop);
        Assert.Null(prop.transform.parent);

        // With the menu and quest system singletons cleared, a bare cut scene must still destroy
        // itself once its 1-second timeLife passes.
        GameMenu.Instance = null;
        QuestSystem.inst = null;
        var bare = Make("BareScene", null, typeof(CatSceneLife));
        bare.GetComponent<CatSceneLife>().timeLife = 1;
        Run(1.5f);
        Assert.False(bare);
    }

    [Fact]
    public void CharacterIsSpawnedBySavedIdAndSwappedAfterThreeMissions()
    {
        Npcs("Player", "Player2");
        Missions(Quest("1"), Quest("2"), Quest("3"), Quest("4"));
        Make("Spawn", null, typeof(AutoCharSwitcher)).transform.position = X(3);
        Run(0.1f);
        // Before any swap, the spawner must create a copy of Player.
        Assert.True(GameObject.Find("Player(Clone)"));

        // Three completed missions must swap the character: the Player copy is gone, a Player2
        // copy stands at the spawner's X(3) and the saved id reads 1.
        for (int i = 0; i < 3; i++)
        {
            GTAQuestSystem.inst.curQuest.Completed(true);
            Run(0.2f);
        }
        Assert.Null(GameObject.Find("Player(Clone)"));
        Assert.Equal(X(3), GameObject.Find("Player2(Clone)").transform.position);
        Assert.Equal(1, MainCharacter.StaticParams.GetCharID());

        // A second spawner made after the swap must also produce Player2, so two Player2 copies
        // are counted among active AIChar components.
        Make("Spawn", null, typeof(AutoCharSwitcher));
        Run(0.1f);
        Assert.Equal(2, Object.FindObjectsOfType<AIChar>().Count(ai => ai.name == "Player2(Clone)"));
    }

    [Fact]
    public void StreetAttackerGoesForThePlayerAndItsDeathCompletesTheJobOnce()
    {
        var player = Player();
        var jobs = Make("Jobs", null, typeof(JobsGenerator));
        jobs.transform.position = X(5);
        var generator = jobs.GetComponent<JobsGenerator>();
        // The attacker template lives under prefabs; gold 30 is the reward expected when a copy
        // dies.
        generator.jobs = new[] { Make("Attacker", prefabs, typeof(AIChar), typeof(CharLife), typeof(AttakeOnPlayer)) };
        generator.gold = 30;

        // After 6 seconds the attacker must have hurt the player into the 70 to 90 range.
        Run(6);
        Assert.InRange(player.GetComponent<CharLife>().lifes, 70, 90);
        var attacker = GameObject.Find("Attacker(Clone)");
        // The kill must pay 30 exactly once (not 60), destroy that copy and leave a new Attacker
        // copy in the scene.
        attacker.GetComponent<CharLife>().SetDamage(100, 1);
        Run(1);
        Assert.Equal(30, PlayerPrefs.GetInt("Gold"));
        Assert.False(attacker);
        Assert.True(GameObject.Find("Attacker(Clone)"));
    }

    [Fact]
    public void CharacterWalkingIntoTheWaterDrowns()
    {
        var water = Make("Water", null, typeof(GameOverTrigger));
        Trigger(water, 3);
        water.transform.position = X(10);
        var walker = Make("Walker", null, typeof(CharLife), typeof(AIChar), typeof(Collider));
        walker.GetComponent<AIChar>().SetTarget(X(10));

        // The test expects full health after 3 seconds of walking toward the water at X(10) and
        // none after 5 more.
        Run(3);
        Assert.Equal(100, walker.GetComponent<CharLife>().lifes);
        Run(5);
        Assert.Equal(0, walker.GetComponent<CharLife>().lifes);
    }
}
