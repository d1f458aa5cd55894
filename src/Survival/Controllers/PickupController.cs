using Survival.Components;
using Survival.Containers.Controllers;
using Survival.Helpers;
using Survival.Signals;
using Things.Models;
using UnityEngine;
using Zenject;

namespace Survival.Controllers;

/// <summary>
/// Fires CanPickup whenever the pickable at the screen centre within reach changes, and on
/// DoPickup puts one of its thing into the player's stacks and removes it.
/// </summary>
public class PickupController : MonoBehaviour
{
    [SerializeField] float _reach = 10;
    [SerializeField] LayerMask _mask = ~0;

    [Inject] readonly Caster _caster;
    [Inject] readonly CanPickup _canPickup;
    [Inject] readonly DoPickup _doPickup;
    [Inject] readonly StackContainer _stackContainer;

    PickableComponent _inReach;

    private void Start()
    {
        _doPickup.Listen(Pickup);
    }

    private void Update()
    {
        var pickable = _caster.SphereCast<PickableComponent>(_reach, _mask);
        if (pickable == _inReach)
            return;

        _inReach = pickable;
        _canPickup.Fire(pickable);
    }

    private void OnDestroy()
    {
        _doPickup.Unlisten(Pickup);
    }

    void Pickup(PickableComponent pickable)
    {
        _stackContainer.Put(new ThingType(pickable.Uid), 1);
        Destroy(pickable.gameObject);
    }
}
