/*
 * Checks the map camera. Zooming in on a location plays the ZoomIn timeline, moves the Dummy
 * object and turns off the CameraPanel scroll rect. Zooming out, by the button or by a click on an
 * empty part of the map, is only accepted once the running timeline has finished, and the click
 * only zooms out while the zoom-out button is active.
 */
using System.Linq;
using Survival.Map;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class CameraTests : SceneTest
{
    /// <summary>
    /// One Step runs Awake and Start for the freshly built Map scene before any test touches it.
    /// </summary>
    public CameraTests() : base("Map") { Host.Step(); }

    static ILocation Location(string uid) => Resolve<LocationFactory>().GetLocations().First(x => x.Uid == uid);

    static string Playing() => Find<PlayableDirector>("Director").playableAsset?.name;

    [Fact]
    public void ZoomInThenTheZoomOutButtonWhenTheTimelineEnds()
    {
        var camera = Resolve<MapCameraManager>();
        camera.ZoomIn(Location("Islands"));
        Assert.Equal(100, GameObject.Find("Dummy").transform.position.x);
        Assert.Equal("ZoomIn", Playing());
        Assert.False(Find<ScrollRect>("CameraPanel").enabled);

        Press("ZoomOut");
        Assert.Equal("ZoomIn", Playing());

        // Eleven frames, 1.1 seconds at the 0.1 default deltaTime, let the timeline end, since the
        // same press just before left ZoomIn playing.
        Host.Step(11);
        Press("ZoomOut");
        Assert.Equal("ZoomOut", Playing());
        Assert.True(Find<ScrollRect>("CameraPanel").enabled);

        Host.Step(11);
        Press("ZoomOut");
        // Once ZoomOut has run its course, a further press leaves the camera idle.
        Assert.False(camera.IsPlaying);
    }

    [Theory]
    [InlineData(true, "ZoomOut")]
    [InlineData(false, "ZoomIn")]
    public void ClickOnEmptyMapZoomsOutOnlyWithTheZoomButtonActive(bool active, string played)
    {
        var camera = Resolve<MapCameraManager>();
        camera.ActiveZoomButton(active);
        Assert.Equal(active, GameObject.Find("ZoomOut") != null);
        camera.ZoomIn(Location("Temple"));
        Host.Step(11);

        // The release is seen during the next Step, 200 pixels above the centre of the default 800
        // by 600 screen.
        Host.Click(new Vector2(400, 500));
        Host.Step();
        Assert.Equal(played, Playing());
    }

    [Fact]
    public void ZoomInWhileATimelinePlaysIsIgnored()
    {
        var camera = Resolve<MapCameraManager>();
        camera.ZoomIn(Location("House"));
        Host.Step(11);
        camera.ZoomOut();
        camera.ZoomIn(Location("Raft"));
        Assert.Equal("ZoomOut", Playing());

        Host.Step(11);
        camera.ZoomIn(Location("Temple"));
        Assert.Equal("ZoomIn", Playing());
        // Dummy follows the location zoomed in on: Temple puts it at x 200, where Islands put it
        // at 100.
        Assert.Equal(200, GameObject.Find("Dummy").transform.position.x);
    }
}
