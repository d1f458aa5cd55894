// Stand-in for Unity's input, camera and physics: touches and the mouse as the host sets them, an
// orthographic camera, and ray and sphere casts against sphere colliders. Not Unity itself.
using System;
using System.Linq;

namespace UnityEngine;

public static class Input
{
    internal static bool mouseUp;
    public static Touch[] touches { get; internal set; } = Array.Empty<Touch>();
    public static Vector3 mousePosition { get; internal set; }
    public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
}

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

public enum TouchPhase { Began }

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Collider collider;
    public float distance;
    public Transform transform => collider.transform;
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public class Collider : Component { }

public class SphereCollider : Collider
{
    public float radius = 0.5f;
}

public class CharacterController : Component
{
    public void Move(Vector3 motion) => transform.position += motion;
}

/// <summary>The main camera is the one tagged MainCamera. A screen point maps to a ray along forward,
/// orthographicSize world units above and below the screen's centre.</summary>
public class Camera : Behaviour
{
    public float orthographicSize = 5;
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    public Ray ScreenPointToRay(Vector3 position)
    {
        var forward = transform.forward.normalized;
        var right = Vector3.Cross(Vector3.up, forward).normalized;
        var scale = 2 * orthographicSize / Screen.height;
        var offset = right * ((position.x - Screen.width * 0.5f) * scale) + Vector3.Cross(forward, right) * ((position.y - Screen.height * 0.5f) * scale);
        return new Ray(transform.position + offset, forward);
    }
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1) =>
        SphereCast(ray, 0, out hitInfo, maxDistance, layerMask);

    /// <summary>The nearest sphere collider on the mask that the swept sphere touches in front of the origin.</summary>
    public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        foreach (var collider in Host.Live<SphereCollider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            var reach = collider.radius + radius;
            var toCentre = collider.transform.position - ray.origin;
            var along = Vector3.Dot(toCentre, ray.direction);
            var apart = Vector3.Dot(toCentre, toCentre) - along * along;
            if (apart > reach * reach)
                continue;
            var distance = along - MathF.Sqrt(reach * reach - apart);
            if (distance < 0 || distance > maxDistance || hitInfo.collider != null && distance >= hitInfo.distance)
                continue;
            hitInfo = new RaycastHit { collider = collider, distance = distance };
        }
        return hitInfo.collider != null;
    }
}
