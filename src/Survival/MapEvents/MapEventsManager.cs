/*
 * Loads the event list once, in the constructor, keyed by uid; ToDictionary throws if two events
 * share a uid. Started events live in the player's save: StartEvent appends an entry and saves at
 * once, while FinishEvent removes every entry with that uid and leaves saving to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Survival.Controllers;
using UnityEngine;

namespace Survival.MapEvents;

/// <summary>
/// The island events, read from Resources/MapEvents.json, and their state in the player's save.
/// </summary>
public class MapEventsManager
{
    [Serializable]
    class EventsJson
    {
        public EventData[] Events;
    }

    const int MaxRandomAmount = 3;

    readonly PlayerManager _player;
    readonly Dictionary<string, EventData> _events;

    public MapEventsManager(PlayerManager player)
    {
        _player = player;
        _events = JsonUtility.FromJson<EventsJson>(Resources.Load<TextAsset>("MapEvents").text).Events.ToDictionary(x => x.Uid);
    }

    /// <summary>
    /// Null for an unknown uid.
    /// </summary>
    public EventData GetEvent(string uid)
    {
        return _events.GetValueOrDefault(uid);
    }

    public void StartEvent(string uid)
    {
        _player.GetPlayerJson().Events.Add(new EventJson { U = uid, S = true, T = DateTime.Now.Ticks });
        _player.Save();
    }

    public bool IsEventStarted()
    {
        // True if any saved event is started, whatever its uid.
        return _player.GetPlayerJson().Events.Any(x => x.S);
    }

    public void FinishEvent(string uid)
    {
        _player.GetPlayerJson().Events.RemoveAll(x => x.U == uid);
    }

    public int GetRandomAmount()
    {
        // Integer Range excludes its upper bound, so this returns 0, 1 or 2.
        return UnityEngine.Random.Range(0, MaxRandomAmount);
    }
}
