using UnityEngine;

namespace Other;

/// <summary>
/// Measures how long a window stays open, on the game clock.
/// </summary>
public static class TimeManager
{
    static float _openedAt;

    public static void OpenWindow()
    {
        _openedAt = Time.time;
    }

    public static float CloseWindow()
    {
        return Time.time - _openedAt;
    }
}
