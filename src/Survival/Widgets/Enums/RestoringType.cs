/*
 * Two-member enum with no None entry, so a zeroed or unset value reads as Hunger.
 */
namespace Survival.Widgets.Enums; 

public enum RestoringType {
    Hunger,
    Thirst,
}
