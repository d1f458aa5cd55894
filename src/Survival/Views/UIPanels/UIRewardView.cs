using Acme.Gui.BindableView;
using Other.UISupport;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Survival.Views.UIPanels;

/// <summary>
/// The reward window: a slot (icon and amount) per reward, the take and double buttons, and the
/// player's dublons.
/// </summary>
public class UIRewardView : AbstractView
{
    [SerializeField] Image[] _icons;
    [SerializeField] TextMeshProUGUI[] _amounts;
    [SerializeField] TextMeshProUGUI _dublon;
    [SerializeField] Button _take;
    [SerializeField] Button _double;

    public void SetReward(int index, string icon, string amount)
    {
        _icons[index].sprite = UISupport.GetSprite(icon);
        _amounts[index].text = amount;
    }

    public void Listen(UnityAction onTake, UnityAction onDouble)
    {
        _take.onClick.AddListener(onTake);
        _double.onClick.AddListener(onDouble);
    }

    public void Unlisten()
    {
        _take.onClick.RemoveAllListeners();
        _double.onClick.RemoveAllListeners();
    }

    public void SetDublon(int dublon)
    {
        _dublon.text = dublon.ToString();
    }
}
