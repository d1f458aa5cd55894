/*
 * Reads item definitions from Resources/Items.json into a dictionary keyed by uid. Get uses the
 * indexer, so an unknown uid throws KeyNotFoundException instead of returning null, and duplicate
 * uids make the constructor throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Things.Models;

[Serializable]
public class Item
{
    public string Uid;
    public string Icon;
    public int StackSize;
}

/// <summary>
/// The item database, read once from Resources/Items.json.
/// </summary>
public class Items
{
    [Serializable]
    class ItemsJson
    {
        public Item[] Items;
    }

    readonly Dictionary<string, Item> _items;

    public Items()
    {
        _items = JsonUtility.FromJson<ItemsJson>(Resources.Load<TextAsset>("Items").text).Items.ToDictionary(x => x.Uid);
    }

    public Item Get(string uid)
    {
        return _items[uid];
    }
}
