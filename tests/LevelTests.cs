/*
 * Xunit tests that play scenes of the game through helpers statically imported from Play. Each
 * test judges the result by the active scene name, saved PlayerPrefs values, objects found by
 * name, UI text and the sound and music lines the stubs print. Each test starts with Fresh,
 * optionally given a scene name and a setup action. Lost counts the active objects named Lost, and
 * the tests read that count as lives lost.
 */
using System.Linq;
using TapsellPlusSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    static int Lost => Engine.Active().Count(g => g.name == "Lost");

    [Fact]
    public void PlayFadesIntoAFreshLevelOne()
    {
        Fresh(setup: () => PlayerPrefs.SetInt("c", 1));
        PlayerPrefs.SetInt("yu_score", 9);
        Do("press Play");
        // Checked at once: the end bool is set on pressing Play, before the 1.1 second wait lets
        // the scene change.
        Assert.True(Find("LevelLoader").GetComponent<Animator>().parameters["end"]);
        Do("wait 1.1");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        // Expects score 0 despite the 9 stored above, health 5 and ad 0, so entering level one
        // resets all three.
        Assert.Equal((0, 5, 0), (PlayerPrefs.GetInt("yu_score"), PlayerPrefs.GetInt("yu_health"), PlayerPrefs.GetInt("ad")));
    }

    [Fact]
    public void AClickAimsMovesAndShootsWhatIsUnderTheMarker()
    {
        Fresh("1", setup: () => PlayerPrefs.SetFloat("speed", 0.5f));
        var bottle = Bottle("Green");
        Shoot(bottle);
        Assert.InRange(Find("GunMarker").transform.position.x - bottle.transform.position.x, -0.2f, 0.2f);
        Assert.True(Find("Player").transform.position.x < 0);
        // The expected text holds the fire line and the break line in this order, one directly
        // after the other.
        Assert.True(Said("sound: fire\nsound: green bottle breaks"));
        // Destroyed objects equal null through the stub's Object equality, so this checks that the
        // bottle was destroyed.
        Assert.True(bottle == null);
    }

    [Fact]
    public void ACooldownShotDoesNotFire()
    {
        Fresh("1");
        Miss();
        Do("click 640 360", "wait 0.1");
        // Splitting on the fire line gives one more part than it has occurrences, so 1 means the
        // second click did not fire.
        Assert.Equal(1, Output.ToString().Split("sound: fire").Length - 1);
        Assert.Equal(1, Lost);
    }

    [Fact]
    public void GreenAndBlueScoreAndBlueGivesAHeartBack()
    {
        Fresh("1");
        Miss();
        Shoot(Bottle("Green"));
        Shoot(Bottle("Blue"));
        Do("wait 0.3");
        Assert.Equal(2, PlayerPrefs.GetInt("yu_score"));
        // Lost back to 0 after one miss shows that the blue bottle's heart undid that loss.
        Assert.Equal(0, Lost);
        Assert.True(Said("sound: blue bottle breaks") && Said("sound: energy"));
    }

    [Fact]
    public void LampBoardAndCartCostALifeEach()
    {
        Fresh("1");
        Shoot(Find("Lamp"));
        Assert.Equal("lamp broken", Find("Lamp").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Find("nor"));
        Shoot(Find("Board"));
        Shoot(Find("Cart"));
        Assert.True(Said("sound: board") && Said("sound: cart"));
        // One Lost object per costly shot: lamp, board and cart make 3.
        Assert.Equal(3, Lost);
    }

    [Fact]
    public void FullHealthStaysAtFive()
    {
        Fresh("1");
        Shoot(Bottle("Blue"));
        Miss();
        // Still 1 after the miss shows that the earlier blue shot stored nothing above full
        // health.
        Assert.Equal(1, Lost);
    }

    [Fact]
    public void RedBottleBreaksEverythingAndShakes()
    {
        Fresh("1");
        var camera = Find("Main Camera").transform;
        Shoot(Bottle("Red"));
        // Any nonzero x shows the shake moved the camera away from x 0.
        Assert.NotEqual(0, camera.position.x);
        Assert.DoesNotContain(Engine.Active(), g => g.name.StartsWith("Bottle_"));
        Assert.Equal("lamp broken", Find("Lamp").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(5, PlayerPrefs.GetInt("yu_score"));
    }

    [Fact]
    public void ABottleOnTheFloorBreaksAndCostsALife()
    {
        Fresh("1");
        Shoot(Bottle("Green"));
        Assert.Equal(0, Find("Balloon_Green").transform.childCount);
        Do("wait 10");
        Assert.True(Said("sound: balloon pops"));
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("yu_score"), Lost));
        Assert.Equal(3, Find("GameManager").GetComponent<GameManager>().Bottles_Number);
    }

    [Fact]
    public void HudShowsScoreHeartsAndNewRecord()
    {
        Fresh("1", setup: () => PlayerPrefs.SetInt("yu_bestscore", 1));
        Miss(2);
        Shoot(Bottle("Green"));
        // A score of 1 only ties the stored best of 1, so there is no NewRecord yet. The second
        // green bottle makes 2 and shows it.
        Assert.Null(Find("NewRecord"));
        Shoot(Bottle("Green"));
        Assert.Equal("2", Text("Score"));
        Assert.NotNull(Find("NewRecord"));
        Assert.Equal(2, PlayerPrefs.GetInt("yu_bestscore"));
        Assert.Equal(2, Lost);
    }

    [Fact]
    public void ClearedLevelGoesOnWithScoreAndOneMoreHeart()
    {
        Fresh("1");
        Miss(3);
        Shoot(Bottle("Red"));
        Do("wait 1.1");
        Assert.Equal("2", SceneManager.GetActiveScene().name);
        // The score of 5 from the red bottle carries into level two, and health reads 4 there.
        Assert.Equal((5, 4), (PlayerPrefs.GetInt("yu_score"), PlayerPrefs.GetInt("yu_health")));
        Assert.Equal("5", Text("Score"));
    }

    [Fact]
    public void GameOverShowsTheEndMenuAndAgainRestarts()
    {
        Fresh("1");
        Shoot(Bottle("Green"));
        Miss(5);
        Assert.True(Said("music stops: game music") && Said("sound: game over"));
        Assert.Equal("1", Text("ScoreText"));
        Assert.NotNull(Find("AdBox"));
        // Again must clear the end menu, the score and every Lost mark, and restart the music.
        Do("press Again", "wait 0.1");
        Assert.Null(Find("EndMenu"));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("yu_score"), Lost));
        Assert.True(Find("Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BackFromTheEndMenuOpensTheMenu()
    {
        Fresh("1");
        Miss(5);
        Do("press Back", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RewardedAdGivesOneLifeBackOnce()
    {
        Fresh();
        Do("press Play", "wait 1.1");
        Miss(5);
        Do("press Ad");
        Assert.Null(Find("EndMenu"));
        Assert.True(Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("ad"));
        Miss();
        Assert.NotNull(Find("EndMenu"));
        // After the reward has been used once, the end menu returns without the ad box.
        Assert.Null(Find("AdBox"));
    }

    [Fact]
    public void AdRequestAndShowFailuresSayWhy()
    {
        Fresh("1");
        Miss(5);
        Do("press Ad");
        // The first message follows the failed ad request. Calling ShowAd directly then shows the
        // second.
        Assert.Equal("اینترنت خود را چک کنید !", Text("Message"));
        Find("GameManager").GetComponent<GameManager>().ShowAd();
        Assert.Equal("تلاش مجدد", Text("Message"));
    }

    [Fact]
    public void MusicFollowsTheScenesAndMutes()
    {
        Fresh();
        Do("press Play", "wait 1.1", "press Mute");
        Assert.Equal("sound off", Find("Mute").GetComponent<Image>().sprite.name);
        // The music lines must appear in this order around the scene change, the last one coming
        // from pressing Mute.
        Assert.True(Said("music plays: menu music\nscene: 1\nmusic stops: menu music\nmusic plays: game music\nmusic stops: game music"));
    }

    [Fact]
    public void TargetsGoBackAndForthAndPiecesFlyThenGo()
    {
        Fresh("1");
        Shoot(Bottle("Green"));
        var piece = Find("BottleBreaked_Green").transform;
        var start = piece.position.y;
        Do("wait 0.2");
        Assert.NotEqual(start, piece.position.y);
        var green = Engine.Active().Where(g => g.name == "Balloon_Green").Select(g => g.transform).ToArray();
        var board = Find("Board").transform;
        var cart = Find("Cart").transform;
        // The starting values 9 and -9 lie outside every tracked range, so the first sample
        // replaces them. The columns are green[0] x, green[1] x and y, board y and cart x.
        float[] low = { 9, 9, 9, 9, 9 }, high = { -9, -9, -9, -9, -9 };
        // 900 steps of 0.02 seconds cover 18 seconds of motion, enough for the flying pieces to be
        // gone by the end.
        for (var i = 0; i < 900; i++)
        {
            Do("wait 0.02");
            var now = new[] { green[0].position.x, green[1].position.x, green[1].position.y, board.position.y, cart.position.x };
            low = low.Zip(now, System.Math.Min).ToArray();
            high = high.Zip(now, System.Math.Max).ToArray();
        }
        Assert.Null(Find("BottleBreaked_Green"));
        // Rounding to one decimal lets the extremes match despite the step size.
        Assert.Equal(new[] { -6.5, 2.5, 1.5, -2.5, -4.5 }, low.Select(v => System.Math.Round(v, 1)));
        Assert.Equal(new[] { -3.5, 5.5, 4.5, -1, 4.5 }, high.Select(v => System.Math.Round(v, 1)));
        Assert.NotEqual(0, cart.Find("Wheel").eulerAngles.z);
    }

    [Fact]
    public void HoveringAButtonAnimatesItAndStopsShots()
    {
        Fresh();
        Do("hover Play");
        Assert.True(Said("sound: click") && Find("Play").GetComponent<Animator>().parameters["click"]);
        // With Mute hovered for 0.6 seconds, a click at the screen centre must not fire.
        Do("press Play", "wait 1.1", "hover Mute", "wait 0.6", "click 640 360", "wait 0.1");
        Assert.False(Said("sound: fire"));
        // Leaving Mute lets the same click fire again.
        Do("leave Mute", "click 640 360", "wait 0.1");
        Assert.True(Said("sound: fire"));
    }

    [Fact]
    public void ClickHandlerRaisesOnClick()
    {
        Fresh("1");
        var clicked = false;
        var banner = new GameObject("Banner");
        banner.AddComponent<BoxCollider2D>();
        banner.AddComponent<ClickHandler>().ONClick += () => clicked = true;
        // 640 360 is the centre of the stub camera's 1280 by 720 screen, so it maps to the
        // camera's own x and y. The banner's default one-unit box sits at the world origin.
        Do("click 640 360");
        Assert.True(clicked);
    }
}
