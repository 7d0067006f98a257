using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensWithMusicAdsAndSavedSliders()
    {
        Play.Fresh();
        Assert.Contains("music plays: menu music", Play.Output.ToString());
        Assert.Contains("Initialized Successfully", Play.Output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("c"));
    }
}
