/*
 * The announcement window's view wires only its close button; Unlisten removes every listener on
 * it, not just the one Listen added.
 */
using Acme.Gui.BindableView;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Survival.Windows;

public class UpdatesAnnounceView : AbstractView
{
    [SerializeField] Button _close;

    public void Listen(UnityAction onClose)
    {
        _close.onClick.AddListener(onClose);
    }

    public void Unlisten()
    {
        _close.onClick.RemoveAllListeners();
    }
}
