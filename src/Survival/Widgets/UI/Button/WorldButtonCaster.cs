using Survival.Signals;
using Survival.Widgets.UI.Button.Interfaces;
using UnityEngine;
using Zenject;

namespace Survival.Widgets.UI.Button;

/// <summary>
/// Sends a click from the main camera at the mouse to the world button it hits; a click that hits
/// none is a misclick.
/// </summary>
public class WorldButtonCaster : MonoBehaviour
{
    [Inject] readonly MapSignals.Misclick _misclick;

    private void Update()
    {
        if (!Input.GetMouseButtonUp(0))
            return;

        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out RaycastHit hit) && hit.collider.GetComponent<IWorldButton>() is IWorldButton button)
            button.OnClick();
        else
            _misclick.Fire();
    }
}
