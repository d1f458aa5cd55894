namespace Things.Models;

/// <summary>
/// Names a kind of thing by its item uid.
/// </summary>
public class ThingType
{
    public readonly string Uid;

    public ThingType(string uid)
    {
        Uid = uid;
    }
}
