using UnityEngine;

namespace Survival.Components;

/// <summary>
/// Marks a scene object as something the player can pick up; Uid names its item.
/// </summary>
public class PickableComponent : MonoBehaviour
{
    [SerializeField] string _uid;

    public string Uid => _uid;
}
