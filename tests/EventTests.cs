/*
 * Checks the map event panel for the Wreck event. It tests the name, price and description shown,
 * and that Start charges the price only when the balance covers it. It tests that Take grants
 * rewards capped at stack size, finishes the event and saves at once. It tests that Double pays
 * twice, still capped, only after a fully watched video. Saved values are read through a new
 * PlayerManager, so they show what was stored rather than the resolved manager's state.
 */
using System.IO;
using System.Linq;
using Acme.Advertising;
using Acme.Advertising.Enums;
using Acme.Analytics;
using Acme.Gui.Signals;
using Survival.Controllers;
using Survival.Map;
using Survival.MapEvents;
using Things.Models;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventTests : SceneTest
{
    const string Wreck = "Islands.Wreck";
    static readonly string[] Rewards = { "Wood", "Stone", "Shell" };

    public EventTests() : base("Map") { }

    /// <summary>
    /// Starts the map for a player whose save holds these dublons and 5 wood.
    /// </summary>
    static void StartWith(int dublon)
    {
        // The save is written before the first Step, so the map starts from this balance and 5
        // wood.
        var save = $"{{\"Dublon\":{dublon},\"Stacks\":[{{\"U\":\"Wood\",\"A\":5}}]}}";
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.json"), save);
        Host.Step();
    }

    static string Text(string name) => Find<TextMeshProUGUI>(name).text;

    static int[] Amounts() => Enumerable.Range(0, 3).Select(i => int.Parse(Text("Amount" + i))).ToArray();

    static int[] StackSizes() => Rewards.Select(x => Resolve<Items>().Get(x).StackSize).ToArray();

    /// <summary>
    /// Sums every saved stack whose U matches each reward, in the order of Rewards.
    /// </summary>
    static int[] Saved() => Rewards.Select(x => new PlayerManager().GetPlayerJson().Stacks.Where(s => s.U == x).Sum(s => s.A)).ToArray();

    [Fact]
    public void PanelShowsTheEventAndOpensItsReward()
    {
        Host.Step();
        Resolve<EventPanelManager>().Open(Wreck);
        // With no save written, the balance shown is 0 against a price of 10.
        Assert.Equal(("The Wreck", "10", "0"), (Text("EventName"), Text("EventPrice"), Text("EventDublon")));
        Assert.StartsWith("A ship", Text("EventDescription"));
        Assert.True(Find<Button>("Start").interactable);

        Press("Reward");
        Assert.Equal("Windows", GameObject.Find("RewardWindow").transform.parent.name);
        Assert.Equal("Stone", Find<Image>("Icon1").sprite.name);
    }

    /// <summary>
    /// A balance of 10 pays the price of 10 exactly and leaves 0; 9 falls one short, so nothing is
    /// charged and Start stays interactable.
    /// </summary>
    [Theory]
    [InlineData(10, true, 0)]
    [InlineData(9, false, 9)]
    public void StartChargesThePriceOnlyWhenTheBalanceCoversIt(int dublon, bool started, int left)
    {
        StartWith(dublon);
        Resolve<EventPanelManager>().Open(Wreck);
        Press("Start");

        Assert.Equal(left, Resolve<PlayerManager>().GetPlayerJson().Dublon);
        Assert.Equal(left.ToString(), Text("EventDublon"));
        Assert.Equal(started, Resolve<MapEventsManager>().IsEventStarted());
        Assert.Equal(!started, Find<Button>("Start").interactable);
        Assert.Equal(started, new PlayerManager().GetPlayerJson().Events.Any(x => x.U == Wreck && x.S));
    }

    [Fact]
    public void TakeGrantsTheCappedRewardsFinishesAndSavesAtOnce()
    {
        StartWith(10);
        Resolve<EventPanelManager>().Open(Wreck);
        Press("Start");
        // Ten openings, each closed by firing OnBack, check that every amount shown stays between
        // 1 and its item's stack size.
        for (var i = 0; i < 10; i++)
        {
            Press("Reward");
            Assert.All(Amounts().Zip(StackSizes()), x => Assert.InRange(x.First, 1, x.Second));
            Resolve<OnBack>().Fire();
        }
        Press("Reward");
        var amounts = Amounts();

        Press("Take");
        // Wood is Rewards[0] and the save already held 5 wood, so the saved wood is the amount
        // shown plus 5.
        amounts[0] += 5;
        Assert.Equal(amounts, Saved());
        Assert.Empty(new PlayerManager().GetPlayerJson().Events);
        Assert.Equal("map.islands.done", Resolve<AnalyticsManager>().Events.Last().Name);
        Assert.Null(GameObject.Find("RewardWindow"));
    }

    [Theory]
    [InlineData(AdvertiseResult.Success)]
    [InlineData(AdvertiseResult.Skipped)]
    public void DoubleTakesTwiceTheRewardsOnlyAfterTheWholeVideo(AdvertiseResult result)
    {
        Host.Step();
        Resolve<PaidAdvertise>().Result = result;
        Resolve<EventPanelManager>().Open(Wreck);
        Press("Reward");
        var texts = Enumerable.Range(0, 3).Select(i => Find<TextMeshProUGUI>("Amount" + i)).ToArray();
        var amounts = Amounts();

        Press("Double");
        var success = result == AdvertiseResult.Success;
        // Each amount doubles but is capped at its stack size: for example, 7 with a stack size of
        // 10 gives min(14, 10) = 10.
        var doubled = amounts.Zip(StackSizes(), (amount, size) => System.Math.Min(amount * 2, size)).ToArray();
        Assert.Equal(success ? doubled : amounts, texts.Select(x => int.Parse(x.text)));
        // A skipped video saves nothing, so every reward total stays 0 and the reward window stays
        // open.
        Assert.Equal(success ? doubled : new int[3], Saved());
        Assert.Equal(success, GameObject.Find("RewardWindow") == null);
    }
}
