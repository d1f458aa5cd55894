// Stand-in for Unity's UnityEngine core (objects, components, transforms, maths, resources): a plain
// one-world object model that the host program steps frame by frame through Host. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 one => new(1, 1);
}

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }
    /// <summary>Destroys a GameObject and its children at the end of the frame, or after t seconds.</summary>
    public static void Destroy(Object obj, float t = 0) => Host.Destroy((GameObject)obj, t);
    /// <summary>
    /// The copy keeps the original's name and gets Awake only on the next Host.Step, while Unity
    /// appends (Clone) and calls Awake during Instantiate.
    /// </summary>
    public static GameObject Instantiate(GameObject original) => Host.Clone(original);
    public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();
    internal Object Copy() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public string tag = "Untagged";
    public int layer;
    public GameObject(string name = "GameObject")
    {
        this.name = name;
        AddComponent<Transform>();
        Host.World.Add(this);
    }
    public Transform transform => (Transform)components[0];
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Host.World.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject Find(string name) => Host.World.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>Keeps its place relative to its parent; rotation is only a forward vector.</summary>
public class Transform : Component
{
    internal List<Transform> children = new();
    Transform _parent;
    Vector3 _local;
    public Vector3 localScale = Vector3.one;
    public Vector3 forward = new(0, 0, 1);
    public Vector3 position
    {
        // Adds the local offset to the parent's position alone, ignoring the parent's localScale
        // and forward, which Unity's world position takes into account.
        get => _parent == null ? _local : _parent.position + _local;
        set => _local = _parent == null ? value : value - _parent.position;
    }
    public Transform parent
    {
        get => _parent;
        set
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = value;
            value?.children.Add(this);
            position = world;
        }
    }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
}

public class Behaviour : Component
{
    public bool enabled = true;
}

/// <summary>Awake, Start, Update, LateUpdate and OnDestroy are found by name and called by Host.</summary>
public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Repeat(this, methodName, time, repeatRate);
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}

public static class Time
{
    public static float time { get; internal set; }
    /// <summary>
    /// A fixed, settable step that Host.Step adds to Time.time each frame; in Unity deltaTime is
    /// read-only and measured per frame.
    /// </summary>
    public static float deltaTime { get; set; } = 0.1f;
}

public static class Mathf
{
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Min(float a, float b) => Math.Min(a, b);
}

public static class Random
{
    static readonly System.Random _random = new();
    public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Screen
{
    public static int width { get; set; } = 800;
    public static int height { get; set; } = 600;
}

public static class Application
{
    /// <summary>Set by the host; the stand-in defaults to the program's folder.</summary>
    public static string persistentDataPath { get; set; } = AppContext.BaseDirectory;
}

public class TextAsset : Object
{
    public string text { get; internal set; }
}

public class Sprite : Object { }

/// <summary>Loads from the Resources folder beside the program: .json as TextAsset, .png as Sprite.</summary>
public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        var sprite = typeof(T) == typeof(Sprite);
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (sprite ? ".png" : ".json"));
        if (!File.Exists(file))
            return null;
        return (T)(sprite ? (Object)new Sprite { name = Path.GetFileName(path) } : new TextAsset { text = File.ReadAllText(file) });
    }
}

public static class JsonUtility
{
    static readonly JsonSerializerOptions _options = new() { IncludeFields = true };
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);
}
