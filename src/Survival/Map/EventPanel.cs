/*
 * Fills the event panel from an EventData and a separately given dublon count, and routes the two
 * buttons to callbacks. SetEvent writes the price as a plain number and takes the start button's
 * interactable flag from canStart, so the caller decides whether the player can afford it.
 * SetDublon has to be called on its own to refresh the balance. Hide only deactivates the object,
 * and Unlisten clears every listener on both buttons.
 */
using Acme.Gui.BindableView;
using Survival.MapEvents;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Survival.Map;

/// <summary>
/// Shows one island event: its texts, its price, the player's dublons, and the start and reward
/// buttons.
/// </summary>
public class EventPanel : AbstractView
{
    [SerializeField] TextMeshProUGUI _name;
    [SerializeField] TextMeshProUGUI _description;
    [SerializeField] TextMeshProUGUI _price;
    [SerializeField] TextMeshProUGUI _dublon;
    [SerializeField] Button _start;
    [SerializeField] Button _reward;

    public void Listen(UnityAction onStart, UnityAction onReward)
    {
        _start.onClick.AddListener(onStart);
        _reward.onClick.AddListener(onReward);
    }

    public void Unlisten()
    {
        _start.onClick.RemoveAllListeners();
        _reward.onClick.RemoveAllListeners();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetEvent(string name, string description, EventData data, bool canStart)
    {
        _name.text = name;
        _description.text = description;
        // data must not be null, and MapEventsManager.GetEvent returns null for an unknown uid.
        _price.text = data.DublonPrice.ToString();
        _start.interactable = canStart;
    }

    public void SetDublon(int dublon)
    {
        _dublon.text = dublon.ToString();
    }
}
