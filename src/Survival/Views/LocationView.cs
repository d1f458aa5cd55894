using Acme.Gui.BindableView;
using Survival.Widgets.UI.Button.Interfaces;
using UnityEngine;
using UnityEngine.Events;

namespace Survival.Views;

/// <summary>
/// A location's object on the map. Clicks reach it through its collider and WorldButtonCaster.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
public class LocationView : AbstractView, IWorldButton
{
    [SerializeField] GameObject _state;

    UnityAction _action;

    public void Listen(UnityAction action)
    {
        _action = action;
    }

    public void Unlisten()
    {
        _action = null;
    }

    public void OnClick()
    {
        _action?.Invoke();
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public void SetState(bool state)
    {
        _state.SetActive(state);
    }
}
