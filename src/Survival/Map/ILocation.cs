using Acme.Gui.Interfaces;
using UnityEngine;

namespace Survival.Map;

/// <summary>
/// A place on the map, found by its Uid.
/// </summary>
public interface ILocation : IPanel
{
    Vector3 GetPosition();
    void SetState(bool state);
}
