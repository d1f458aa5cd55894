/*
 * Six-member enum; None is zero and therefore the value of any unset field.
 */
namespace Survival.Windows; 

public enum ScreenState {
    None,
    Backpack,
    Crafting,
    Pause,
    Swimming,
    Station
}
