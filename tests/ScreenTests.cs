/*
 * Tests four screen scripts (the cinema trigger and its window, the comic shower, the multiplayer
 * leaderboard and the animation autoplay list) against scenes built with World. The constructor
 * gives each test a fresh scene. Run moves time forward in 0.1 s frames, so the asserts check
 * state after whole frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static World;

public class ScreenTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this rebuilds the static scene before every
    /// test.
    /// </summary>
    public ScreenTests()
    {
        New();
    }

    [Fact]
    public void CinemaOffersOneWindowAtATimeAndAWatchedVideoRestoresAndCompletes()
    {
        var player = Player();
        // Low health and stamina make the later restore to 100 visible.
        player.GetComponent<CharLife>().lifes = 30;
        player.AddComponent<ThirdPersonCharacter>().staminaParam = 10;
        var cinema = Make("Cinema", null, typeof(CinimaTrigger));
        // The trigger has radius 2 at x = 10, so a player at x = 0 is outside and a player at x =
        // 10 is inside.
        Trigger(cinema, 2);
        cinema.transform.position = X(10);
        var quest = Quest("Movie");
        Make("Job", quest.transform, typeof(CinimaJob));
        Missions(quest);
        Run(0.2f);

        // Each call moves the player out of the trigger and back in, one frame apiece, so the
        // trigger sees a fresh entry every time.
        System.Action walkIn = () =>
        {
            player.transform.position = X(0);
            Run(0.1f);
            player.transform.position = X(10);
            Run(0.1f);
        };
        walkIn();
        walkIn();
        var windows = Object.FindObjectsOfType<UICinimaMessage>();
        // Two entries must still leave a single window open.
        Assert.Single(windows);
        windows[0].OnClickExit();
        Run(0.1f);
        // Entering again right after closing the window must open nothing and leave the mission
        // unstarted.
        walkIn();
        Assert.Empty(Object.FindObjectsOfType<UICinimaMessage>());
        Assert.Equal(0, Progress);

        // Run(30) steps 300 frames, 30 s, after which entering opens the window again.
        Run(30);
        walkIn();
        var window = Object.FindObjectOfType<UICinimaMessage>();
        // Both flags are set before Yes, so accepting restores health and stamina and finishes the
        // mission.
        window.isRecoveryHealth = true;
        window.isRecoveryStamina = true;
        window.OnClickYes();
        Run(0.1f);
        Assert.Equal(100, player.GetComponent<CharLife>().lifes);
        Assert.Equal(100, player.GetComponent<ThirdPersonCharacter>().staminaParam);
        Assert.Equal(1, Progress);
        Assert.Null(Object.FindObjectOfType<UICinimaMessage>());
    }

    [Fact]
    public void ComicFreezesTheGameShowsPagesOnClicksAndIsShownOnce()
    {
        var music = Make("MMusic", null, typeof(AudioSource)).GetComponent<AudioSource>();
        music.Play();
        var sprites = new[] { new Sprite(), new Sprite() };
        System.Func<ComixScript> comic = () =>
        {
            var holder = Make("Comic", null);
            // The holder starts inactive and is handed to the shower.
            holder.SetActive(false);
            var script = holder.AddComponent<ComixScript>();
            script.comixImage = Make("Page", holder.transform, typeof(Image)).GetComponent<Image>();
            script.comixText = Make("Words", holder.transform, typeof(Text)).GetComponent<Text>();
            script.comixSprites = sprites;
            script.comixTexts = new[] { "GoldEarned", "Page2" };
            Make("Shower", null, typeof(ComixShower)).GetComponent<ComixShower>().comix = holder;
            return script;
        };
        var first = comic();

        Run(0.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.Same(sprites[0], first.comixImage.sprite);
        // The text key "GoldEarned" must appear as "Gold earned", while "Page2" appears as it is.
        Assert.Equal("Gold earned", first.comixText.text);
        Engine.Click();
        Run(0.1f);
        Assert.Same(sprites[1], first.comixImage.sprite);
        Assert.Equal("Page2", first.comixText.text);
        Engine.Click();
        Run(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
        // Unity's bool conversion is false for a destroyed object, so this checks that the comic
        // removed itself.
        Assert.False(first);

        // A second comic gets a new shower. It must destroy itself without pausing the game, so
        // the comic is shown once.
        var later = comic();
        Run(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(later);
    }

    static string Nick(GameObject table, int row)
    {
        return table.transform.GetChild(row).GetComponentsInChildren<Text>()[0].text;
    }

    static GameObject Leaderboard()
    {
        var table = Make("Table", null);
        var board = Make("Leaderboard", null);
        // The component is added while the board is inactive, so textTable is set before the board
        // is enabled.
        board.SetActive(false);
        board.AddComponent<MultiplayerLeaderboard>().textTable = table;
        board.SetActive(true);
        return table;
    }

    [Fact]
    public void LeaderboardListsTheTopThreeAndThePlayerAmongHisNeighbours()
    {
        AchievementsManager.AddXP(9000);
        var table = Leaderboard();
        var users = Multiplayer.Users.Instance.currentUsers;
        int pos = Multiplayer.Users.Instance.GetCurrentPositionRealPlayer();
        // Users are in ascending score order (users[99] is first), so index pos gives rank 100 -
        // pos. For example, pos = 40 gives rank 60.
        int rank = 100 - pos;

        // There are 9 rows: three top rows, an ellipsis, then ranks rank-2 to rank+2 with the
        // player in row 6.
        Assert.Equal(9, table.transform.childCount);
        Assert.True(users[pos - 1].score < 9000 && users[pos].score >= 9000);
        Assert.Equal("<color=\"lime\">1." + users[99].name + "</color>", Nick(table, 0));
        Assert.Equal("3." + users[97].name, Nick(table, 2));
        Assert.Equal("...", Nick(table, 3));
        Assert.False(table.transform.GetChild(3).GetComponentInChildren<Image>().enabled);
        Assert.Equal((rank - 2) + "." + users[pos + 2].name, Nick(table, 4));
        Assert.Equal("<color=\"red\">" + rank + ".Player</color>", Nick(table, 6));
        // The third Text in a row holds the score.
        Assert.Equal("<color=\"red\">9000</color>", table.transform.GetChild(6).GetComponentsInChildren<Text>()[2].text);
        Assert.Equal((rank + 2) + "." + users[pos - 2].name, Nick(table, 8));
    }

    [Fact]
    public void LeaderboardLeavesOutNeighboursPastEitherEndOfTheList()
    {
        var table = Leaderboard();
        // In last place (100) there is nobody below the player, so only 7 rows are built, with the
        // player in row 6.
        Assert.Equal(7, table.transform.childCount);
        Assert.Equal("<color=\"red\">100.Player</color>", Nick(table, 6));

        New();
        AchievementsManager.AddXP(50000);
        table = Leaderboard();
        Assert.Equal(7, table.transform.childCount);
        Assert.Equal("<color=\"lime\">1.Player</color>", Nick(table, 0));
        // When the player is first, he shows both in the top three and as row 4, followed by the
        // two ranks below him.
        Assert.Equal("<color=\"red\">1.Player</color>", Nick(table, 4));
    }

    [Fact]
    public void AnimationClipsPlayInTurnThenStop()
    {
        var clips = new[] { new AnimationClip { length = 1 }, new AnimationClip { length = 2 } };
        var holder = Make("Sign", null, typeof(Animation), typeof(AnimationListAutoPlay));
        holder.GetComponent<AnimationListAutoPlay>().animations = clips;
        var animation = holder.GetComponent<Animation>();

        // Run(0.9f) is 9 frames. A further Run(0.3f) brings the total to 1.2 s, past the first 1 s
        // clip. Run(2.2f) brings it to 3.4 s, past both clips.
        Run(0.9f);
        Assert.Same(clips[0], animation.clip);
        Assert.True(animation.isPlaying);
        Run(0.3f);
        Assert.Same(clips[1], animation.clip);
        Run(2.2f);
        Assert.False(animation.isPlaying);
        Assert.Same(clips[1], animation.clip);
    }
}
