/*
 * Checks the Map scene: startup shows the announcement under Windows and parents all five
 * locations under Map, clicks at x 200 and 300 log two analytics events and bring up a Player, and
 * clicks on the other locations log nothing. Analytics and locations come from the scene's Zenject
 * container through Resolve.
 */
using System.Linq;
using Acme.Analytics;
using Survival.Map;
using Survival.Windows;
using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
    public MapTests() : base("Map") { }

    [Fact]
    public void StartOpensTheAnnouncementAndAttachesEachLocationOnce()
    {
        Host.Step();
        var announce = GameObject.Find("AnnounceWindow");
        Assert.Equal("Windows", announce.transform.parent.name);
        // The Close button's onClick deactivates the announcement.
        Press("Close");
        Assert.False(announce.activeSelf);

        var locations = Resolve<LocationFactory>().GetLocations();
        // Uids come back in this fixed order, and each names a scene object whose parent is Map.
        Assert.Equal(new[] { "House", "Raft", "BoatIsland", "Islands", "Temple" }, locations.Select(x => x.Uid));
        Assert.All(locations, x => Assert.Equal("Map", GameObject.Find(x.Uid).transform.parent.name));
    }

    [Theory]
    [InlineData(200, false)]
    [InlineData(300, true)]
    public void HouseAndRaftLogTheMapTimeAndLoadTheGame(float x, bool splash)
    {
        Host.Step(10);
        var analytics = Resolve<AnalyticsManager>();
        var splashWindow = Resolve<SplashGameView>().gameObject;
        Host.Click(new Vector2(x, 300));
        Host.Step();

        Assert.Equal(new[] { "window.look.Map", "game.session.start.playbutton" }, analytics.Events.Select(e => e.Name));
        // The first event's Time parameter is expected to be 1 after these steps.
        Assert.Equal(1f, (float)analytics.Events[0].Parameters["Time"], 3);
        Assert.Equal(splash, splashWindow.activeSelf);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void BoatIslandsAndTempleDoNothingButShowTheirState()
    {
        Host.Step();
        var analytics = Resolve<AnalyticsManager>();
        // Clicks at 400, 500 and 600 must log nothing and leave the Map object in place.
        foreach (var x in new[] { 400f, 500f, 600f })
        {
            Host.Click(new Vector2(x, 300));
            Host.Step();
        }
        Assert.Empty(analytics.Events);
        Assert.NotNull(GameObject.Find("Map"));

        // Last() is the Temple by the order asserted earlier; SetState(true) makes TempleState
        // findable and SetState(false) makes it unfindable.
        var temple = Resolve<LocationFactory>().GetLocations().Last();
        Assert.Equal(200, temple.GetPosition().x);
        temple.SetState(true);
        Assert.NotNull(GameObject.Find("TempleState"));
        temple.SetState(false);
        Assert.Null(GameObject.Find("TempleState"));
    }
}
