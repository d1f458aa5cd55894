using System;
using System.Collections.Generic;
using Survival.MapEvents;

namespace Save.Models; 

/// <summary>
/// The player's save: dublons, started events and item stacks.
/// </summary>
[Serializable]
public class PlayerJson {
    public int Dublon;
    public List<EventJson> Events = new List<EventJson>();
    public List<StackJson> Stacks = new List<StackJson>();
}
