/*
 * Holds the map camera's UI: the zoom-out button's listener, the map scroll's enabled flag, and
 * the button's visibility. Init only stores the JoysPlayer.
 */
using Acme.Gui.BindableView;
using Acme.Joys;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Survival.Map;

/// <summary>
/// The map camera's panel: the zoom-out button and the map's scroll.
/// </summary>
public class CameraPanel : AbstractView
{
    [SerializeField] Button _zoomOut;
    [SerializeField] ScrollRect _scroll;

    JoysPlayer _joys;

    public void Init(JoysPlayer joys)
    {
        _joys = joys;
    }

    public void Listen(UnityAction onZoomOut)
    {
        _zoomOut.onClick.AddListener(onZoomOut);
    }

    public void Unlisten()
    {
        // This removes every listener on the button, not only the one Listen added.
        _zoomOut.onClick.RemoveAllListeners();
    }

    public void DisableScroll()
    {
        _scroll.enabled = false;
    }

    public void EnableScroll()
    {
        _scroll.enabled = true;
    }

    public void ActiveZoomButton(bool active)
    {
        // This hides the button's whole object, not just its interactivity.
        _zoomOut.gameObject.SetActive(active);
    }
}
