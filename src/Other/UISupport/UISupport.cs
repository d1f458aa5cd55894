/*
 * Loads a sprite by name from the Icons folder under Resources.
 */
using UnityEngine;

namespace Other.UISupport;

public static class UISupport
{
    public static Sprite GetSprite(string name)
    {
        return Resources.Load<Sprite>("Icons/" + name);
    }
}
