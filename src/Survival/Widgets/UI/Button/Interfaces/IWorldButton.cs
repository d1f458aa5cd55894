/*
 * Single-method contract where implementers respond to a click through a parameterless OnClick
 * call.
 */
namespace Survival.Widgets.UI.Button.Interfaces; 

public interface IWorldButton {
    void OnClick();
}
