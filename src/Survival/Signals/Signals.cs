using Survival.Components;
using Zenject;

namespace Survival.Signals;

/// <summary>
/// Fired when the player has walked to the point it was sent to.
/// </summary>
public class MovementFinish : Signal<MovementFinish> { }

/// <summary>
/// Asks for the pickable to be put into the player's stacks.
/// </summary>
public class DoPickup : Signal<PickableComponent, DoPickup> { }

/// <summary>
/// Fired with the pickable now within reach, or null when there is none.
/// </summary>
public class CanPickup : Signal<PickableComponent, CanPickup> { }

public class MapSignals
{
    public class ZoomIn : Signal<ZoomIn> { }
    public class ZoomOut : Signal<ZoomOut> { }
    public class Misclick : Signal<Misclick> { }
}
