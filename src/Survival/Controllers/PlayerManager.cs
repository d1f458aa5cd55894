using System.IO;
using Save.Models;
using UnityEngine;

namespace Survival.Controllers;

/// <summary>
/// Loads the player's save from persistentDataPath when made, and writes it back on Save.
/// </summary>
public class PlayerManager
{
    readonly string _path = Path.Combine(Application.persistentDataPath, "player.json");
    readonly PlayerJson _player;

    public PlayerManager()
    {
        IsNewPlayer = !File.Exists(_path);
        _player = IsNewPlayer ? new PlayerJson() : JsonUtility.FromJson<PlayerJson>(File.ReadAllText(_path));
    }

    public bool IsNewPlayer { get; }

    public PlayerJson GetPlayerJson()
    {
        return _player;
    }

    public void Save()
    {
        File.WriteAllText(_path, JsonUtility.ToJson(_player));
    }
}
