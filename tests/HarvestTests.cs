/*
 * Exercises harvesting in the Game scene: markers appear on some resources near the player, follow
 * distance and camera direction, and taps or clicks send the player to a resource and remove it
 * into the saved stacks. Each test starts after SceneTest's constructor has run one step, then
 * advances frames with Host.Step before asserting.
 */
using System.Linq;
using Survival.Controllers;
using Survival.Harvest;
using UnityEngine;
using Xunit;

public class HarvestTests : SceneTest
{
    public HarvestTests() : base("Game") { }

    /// <summary>
    /// GetChild(0) needs the resource to have a child already, so tests call this only after
    /// stepping.
    /// </summary>
    static Transform MarkerOf(string resource) => GameObject.Find(resource).transform.GetChild(0);

    /// <summary>
    /// Reads the stacks through the container on each call and totals A over entries whose U is
    /// "Stone"; the Rock harvests below expect it to reach 1.
    /// </summary>
    static int Stones() => Resolve<PlayerManager>().GetPlayerJson().Stacks.Where(x => x.U == "Stone").Sum(x => x.A);

    [Fact]
    public void MarksResourcesInRangeAndFollowsTheirDistance()
    {
        Host.Step();
        // Bush and Driftwood get no marker child, while Tree does.
        Assert.Equal(0, GameObject.Find("Bush").transform.childCount);
        Assert.Equal(0, GameObject.Find("Driftwood").transform.childCount);
        var marker = MarkerOf("Tree");
        var holder = marker.GetChild(0);
        Assert.Equal("Wood", holder.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);

        Host.Step(6);
        var animator = marker.GetComponent<Animator>();
        Assert.Equal(2, animator.GetInteger("State"));
        // The holder's scale and height are checked as linear functions of the marker's distance
        // from the origin, where the player stands.
        var distance = Vector3.Distance(new Vector3(), marker.position);
        Assert.Equal(distance / 17, holder.localScale.x, 3);
        Assert.Equal(marker.position.y - (4.41f - distance / 4.13f), holder.position.y, 3);

        var player = GameObject.Find("Player").transform;
        // Moving the player to (3, 0, 3) switches State from 2 to 1.
        player.position = new Vector3(3, 0, 3);
        Host.Step(6);
        Assert.Equal(1, animator.GetInteger("State"));

        // At (0, 0, -40) State becomes 6; the marker is still a child then and is gone 11 steps
        // later.
        player.position = new Vector3(0, 0, -40);
        Host.Step(6);
        Assert.Equal(6, animator.GetInteger("State"));
        Assert.Equal(1, GameObject.Find("Tree").transform.childCount);
        Host.Step(11);
        Assert.Equal(0, GameObject.Find("Tree").transform.childCount);
    }

    [Fact]
    public void TapOnMarkedResourceWalksThereAndHarvestsIt()
    {
        Host.Step();
        var marker = MarkerOf("Rock").GetComponent<Animator>();
        // After 30 steps this tap is expected to have set Take on the Rock's marker, walked the
        // player within one unit of (6, 0, 10), and destroyed the Rock into one Stone.
        Host.Tap(new Vector2(406, 300));
        Host.Step(30);

        Assert.True(marker.GetBool("Take"));
        Assert.True(Vector3.Distance(GameObject.Find("Player").transform.position, new Vector3(6, 0, 10)) <= 1);
        Assert.Null(GameObject.Find("Rock"));
        Assert.Equal(1, Stones());
    }

    [Fact]
    public void TapOnUnmarkedResourceHarvestsIt()
    {
        Host.Step();
        // Bush never gets a marker, so this tap works on an unmarked resource.
        Host.Tap(new Vector2(398.5f, 300));
        Host.Step(30);
        Assert.Null(GameObject.Find("Bush"));
    }

    [Fact]
    public void ClickHarvestsOnlyWhatCarriesTheHarvestersTag()
    {
        // Retagging the Rock to Wood makes it match the harvester's _resourceTag, which Host.Set
        // writes directly.
        Host.Set(Find<ResourceHarvester>("Player"), ("_resourceTag", "Wood"));
        GameObject.Find("Rock").tag = "Wood";
        Host.Step();

        // The click at 403 must leave the player exactly at the origin, while the click at 406,
        // the point tapped earlier, harvests the Rock.
        Host.Click(new Vector2(403, 300));
        Host.Step(30);
        Assert.Equal(0, Vector3.Distance(GameObject.Find("Player").transform.position, new Vector3()));

        Host.Click(new Vector2(406, 300));
        Host.Step(30);
        Assert.Null(GameObject.Find("Rock"));
        Assert.Equal(1, Stones());
    }

    [Fact]
    public void HighlightsTheMarkerInReachAndTurnsWithTheCamera()
    {
        Host.Step(2);
        var camera = GameObject.Find("Camera").transform;
        // Facing (3, 0, 6), only Tree's marker has Neon set, and Rock's marker copies the camera's
        // forward in x and z.
        camera.forward = new Vector3(3, 0, 6).normalized;
        Host.Step();

        Assert.True(MarkerOf("Tree").GetComponent<Animator>().GetBool("Neon"));
        Assert.False(MarkerOf("Rock").GetComponent<Animator>().GetBool("Neon"));
        Assert.Equal(camera.forward.x, MarkerOf("Rock").forward.x);
        Assert.Equal(camera.forward.z, MarkerOf("Rock").forward.z);

        // Facing -x clears Tree's Neon on the next step.
        camera.forward = new Vector3(-1, 0, 0);
        Host.Step();
        Assert.False(MarkerOf("Tree").GetComponent<Animator>().GetBool("Neon"));
    }
}
