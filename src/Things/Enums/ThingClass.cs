/*
 * Eleven members numbered zero to ten in order; Trash is the default.
 */
namespace Things.Enums; 

public enum ThingClass {
    Trash, Food, Consumable, Tools, Weapon, Build, Resources, Hat, Cape, Pants, Boots
}
