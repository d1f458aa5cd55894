namespace Things.Models;

/// <summary>
/// An amount of one thing, with its item data.
/// </summary>
public class Ingredient
{
    public ThingType Thing;
    public Item Item;
    public int Amount;
}
