// Stand-in for Unity's player loop and scene files: the host program registers scene builders, steps
// frames, feeds input for one frame and sets [SerializeField] fields by name. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    internal static readonly List<GameObject> World = new();
    static readonly List<(float Due, Object Owner, Action Act)> _timers = new();
    static readonly List<GameObject> _destroys = new();
    static readonly Dictionary<string, Action> _scenes = new();
    static string _sceneToLoad;

    /// <summary>Registers what a scene file would hold, built when SceneManager loads that name.</summary>
    public static void Register(string scene, Action build) => _scenes[scene] = build;

    /// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
    public static GameObject Prefab(GameObject prefab)
    {
        foreach (var g in Tree(prefab))
            World.Remove(g);
        return prefab;
    }

    /// <summary>Sets serialized fields by name, as a scene or prefab file would.</summary>
    public static void Set(Object target, params (string Field, object Value)[] fields)
    {
        foreach (var (field, value) in fields)
            Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
    }

    /// <summary>A mouse click released at a screen point, seen during the next frame.</summary>
    public static void Click(Vector2 position)
    {
        Input.mousePosition = position;
        Input.mouseUp = true;
    }

    /// <summary>A touch that begins at a screen point, seen during the next frame.</summary>
    public static void Tap(Vector2 position) => Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = position } };

    /// <summary>Runs frames of Time.deltaTime: Awake and Start for new behaviours, Update, coroutines,
    /// invokes and tweens, LateUpdate, destroys, then a scene load that was asked for.</summary>
    public static void Step(int frames = 1)
    {
        for (var i = 0; i < frames; i++)
        {
            Time.time += Time.deltaTime;
            var live = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
            var fresh = live.Where(b => !b.started).ToList();
            fresh.ForEach(b => b.started = true);
            fresh.ForEach(b => Send(b, "Awake"));
            fresh.ForEach(b => Send(b, "Start"));
            live.ForEach(b => Send(b, "Update"));
            foreach (var timer in _timers.Where(t => t.Due <= Time.time).OrderBy(t => t.Due).ToList())
            {
                _timers.Remove(timer);
                if (timer.Owner == null || !timer.Owner.destroyed)
                    timer.Act();
            }
            live.ForEach(b => Send(b, "LateUpdate"));
            Input.touches = Array.Empty<Touch>();
            Input.mouseUp = false;
            _destroys.ForEach(Kill);
            _destroys.Clear();
            if (_sceneToLoad != null)
            {
                World.ToList().ForEach(Kill);
                var build = _scenes[_sceneToLoad];
                _sceneToLoad = null;
                build();
            }
        }
    }

    internal static void Load(string scene) => _sceneToLoad = scene;

    internal static void After(float delay, Action act, Object owner = null) => _timers.Add((Time.time + delay, owner, act));

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            After(routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Run(owner, routine), owner);
    }

    internal static void Repeat(MonoBehaviour owner, string method, float time, float rate) =>
        After(time, () => { Send(owner, method); Repeat(owner, method, rate, rate); }, owner);

    internal static void Destroy(GameObject obj, float delay)
    {
        if (delay <= 0)
            _destroys.Add(obj);
        else
            After(delay, () => _destroys.Add(obj));
    }

    static void Kill(GameObject obj)
    {
        if (obj.destroyed)
            return;
        obj.destroyed = true;
        obj.transform.children.ToList().ForEach(c => Kill(c.gameObject));
        foreach (var behaviour in obj.components.OfType<MonoBehaviour>())
        {
            behaviour.destroyed = true;
            Send(behaviour, "OnDestroy");
        }
        obj.transform.parent = null;
        World.Remove(obj);
    }

    /// <summary>Copies a hierarchy and points the copies' references inside it at the copies.</summary>
    internal static GameObject Clone(GameObject original)
    {
        var map = new Dictionary<Object, Object>();
        var copy = Copy(original, map);
        foreach (var component in map.Values.OfType<Component>())
            foreach (var field in Fields(component.GetType()))
                if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                    field.SetValue(component, mapped);
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = (GameObject)original.Copy();
        map[original] = copy;
        copy.components = original.components.Select(c =>
        {
            var component = (Component)c.Copy();
            component.gameObject = copy;
            map[c] = component;
            return component;
        }).ToList();
        copy.transform.children = original.transform.children.Select(c => Copy(c.gameObject, map).transform).ToList();
        World.Add(copy);
        return copy;
    }

    internal static IEnumerable<T> Live<T>() => World.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

    internal static IEnumerable<GameObject> Tree(GameObject obj) => obj.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(obj);

    internal static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (; type != null; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                yield return field;
    }

    static void Send(MonoBehaviour behaviour, string message) =>
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
}
