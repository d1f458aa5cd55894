using Survival.Controllers;
using Save.Models;
using Things.Models;

namespace Survival.Containers.Controllers;

/// <summary>
/// The player's item stacks, kept in the save data. Put doesn't save; its caller does.
/// </summary>
public class StackContainer
{
    readonly PlayerManager _player;

    public StackContainer(PlayerManager player)
    {
        _player = player;
    }

    public void Put(ThingType thing, int amount)
    {
        var stacks = _player.GetPlayerJson().Stacks;
        var id = stacks.FindIndex(x => x.U == thing.Uid);
        if (id < 0)
            stacks.Add(new StackJson { U = thing.Uid, A = amount });
        else
            stacks[id] = new StackJson { U = thing.Uid, A = stacks[id].A + amount };
    }
}
