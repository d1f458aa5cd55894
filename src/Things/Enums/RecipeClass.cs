/*
 * None is declared last with value four, so a zeroed value reads as Resources.
 */
namespace Things.Enums; 

public enum RecipeClass {
    Resources,
    Tools,
    Structures,
    Consumables,
    None,
}
