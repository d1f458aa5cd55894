using System;

namespace Survival.MapEvents;

/// <summary>
/// An island event as Resources/MapEvents.json holds it; Rewards are item uids.
/// </summary>
[Serializable]
public class EventData
{
    public string Uid;
    public int DublonPrice;
    public string[] Rewards;
}
