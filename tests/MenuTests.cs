/*
 * Checks the menu and rank scenes from end to end using the Play helpers. Each test starts a run
 * with empty prefs, and some start it with the local game server. The tests drive the UI with text
 * commands, then check scene objects, PlayerPrefs and the captured console output. Restart keeps
 * the same prefs file, so it stands for a second launch of the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void FirstStartWipesOldDataAndLaterStartsShowSavedSliders()
    {
        // The best score is written before the first start, so the assertion below shows that the
        // first start clears saved data.
        Fresh(setup: () => PlayerPrefs.SetInt("yu_bestscore", 7));
        Assert.Equal(0, PlayerPrefs.GetInt("yu_bestscore"));
        Assert.True(Said("music plays: menu music") && Said("TapsellPlus Initialized Successfully."));
        Do("slide Speed 0.8");
        // Restart reuses the prefs file from Fresh, so the slider value saved above has to be
        // restored from it.
        Restart();
        Assert.Equal(0.8f, Find("Speed").GetComponent<Slider>().value);
        // A slider value of 0.8 is shown as "8", so the label is the value times ten.
        Assert.Equal("8", Text("SpeedText"));
    }

    [Fact]
    public void SlidersSnapAndSetSpeedAndVolume()
    {
        Fresh();
        // At 0.05 the speed label reads "1" while the sound label reads "0", so speed has a floor
        // that sound does not.
        Do("slide Speed 0.05", "slide Sound 0.05");
        Assert.Equal(("1", "0"), (Text("SpeedText"), Text("SoundText")));
        Do("slide Speed 0.26", "slide Sound 0.37");
        Assert.Equal(("2", "3"), (Text("SpeedText"), Text("SoundText")));
        // The stored values match the labels divided by ten, not the raw slider values (0.26 is
        // stored as 0.2 and 0.37 as 0.3).
        Assert.Equal((0.2f, 0.3f), (PlayerPrefs.GetFloat("speed"), PlayerPrefs.GetFloat("speedsound")));
        // The 1.1 second wait lets the next scene load before the click, and the assertions below
        // expect the saved speed and volume to be applied in that scene.
        Do("press Play", "wait 1.1", "click 1200 360");
        Assert.Equal(0.2f, Find("Player").transform.position.x, 3);
        Assert.Equal(0.3f, Find("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void FooterListsTheServersGamesAndOpensTheirStore()
    {
        Fresh(online: true);
        // The short wait gives the footer time to fill from the server before its items are
        // counted.
        Do("wait 0.1");
        var items = Find("Content").transform;
        Assert.Equal(3, items.childCount);
        Assert.Equal(128, items.GetChild(1).GetComponent<RawImage>().texture.width);
        Do("press Item 2");
        Assert.True(Said("open URL: https://store.example/app/game2"));
        // Without the server, the footer is never created.
        Fresh();
        Assert.Null(Find("Footer"));
    }

    [Fact]
    public void SignUpLeadsToRankAndLaterStraightThere()
    {
        Fresh(online: true);
        // Confirming a free name signs up and then moves to the Rank scene.
        Do("press LeaderBoard", "type Name Sina", "press Confirm", "wait 1.1");
        Assert.Equal("Rank", SceneManager.GetActiveScene().name);
        // Once a name is stored, LeaderBoard goes straight to Rank and shows that name.
        Do("press Back", "wait 1.1", "press LeaderBoard", "wait 1.1");
        Assert.Equal("Sina", Find("Username").GetComponent<Text>().text);
    }

    [Fact]
    public void SignUpRefusesEmptyAndTakenNamesAndNeedsTheServer()
    {
        Fresh(online: true);
        Do("press LeaderBoard", "press Confirm");
        Assert.Equal("لطفا نام خود را وارد کنید", Text("Message"));
        // This name must already exist on the test server for the "taken" message to appear.
        Do("type Name علی", "press Confirm");
        Assert.Equal("خطا : این نام کاربری وجود دارد!", Text("Message"));
        // A fresh offline run shows that sign-up needs the server.
        Fresh();
        Do("press LeaderBoard", "type Name Sina", "press Confirm");
        Assert.Equal("خطا : اینترنت خود را چک کنید!", Text("Message"));
    }

    [Fact]
    public void RankShowsTopTenWithOwnRowMarked()
    {
        // A best score of 25 ranks eighth on the server's board, so row index 7 carries the "m"
        // marker.
        Fresh("Rank", true, () =>
        {
            PlayerPrefs.SetString("name", "Sina");
            PlayerPrefs.SetInt("yu_bestscore", 25);
        });
        var rows = Find("Content").transform;
        Assert.Equal(10, rows.childCount);
        Assert.True(rows.GetChild(7).Find("Id").Find("m").gameObject.activeSelf);
        Assert.Equal(("8", "25"), (Text("Rank"), Text("BestScore")));
        Assert.Null(Find("Loading"));
        // Offline, the single canned reply from Answer serves the rank request. It expects two
        // rows, with Sina first.
        Fresh("Rank", false, () =>
        {
            PlayerPrefs.SetString("name", "Sina");
            Answer("Sina#3;Ali#2;");
        });
        Assert.Equal((2, "1"), (Find("Content").transform.childCount, Text("Rank")));
        Assert.Null(Find("Loading"));
    }

    [Fact]
    public void RankWithoutServerOffersTryAgain()
    {
        Fresh("Rank");
        Assert.Equal("لطفا اتصال به اینترنت خود را چک کنید!", Text("Message"));
        Do("press TryAgain", "wait 1.1");
        // Splitting on the marker gives three parts only when "scene: Rank" was logged twice, once
        // at start and once after TryAgain.
        Assert.Equal(3, Output.ToString().Split("scene: Rank").Length);
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Fresh();
        Do("press Exit");
        Assert.True(Engine.Quit);
    }
}
