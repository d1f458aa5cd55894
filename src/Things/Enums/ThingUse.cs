/*
 * Nine members with None at zero, so an unset value reads as None.
 */
namespace Things.Enums; 

public enum ThingUse {
    None,
    Hammer,
    MetalHammer,
    Spear,
    Axe,
    Pickaxe,
    FishingRod,
    Hook,
    MetalHook,
}
