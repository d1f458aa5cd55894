// Stand-in for Zenject 5 (dependency injection), only its API as this project calls it: bindings,
// constructor, field and id injection, MonoInstaller, SceneContext and signals. Not Zenject itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Constructor)]
public class InjectAttribute : Attribute
{
    public object Id { get; set; }
}

public interface IInitializable
{
    void Initialize();
}

public class Binder
{
    internal Type[] Contracts;
    internal Type Concrete;
    internal object Id, Instance;
    internal bool Single;
    public Binder WithId(object id) { Id = id; return this; }
    public Binder To<TConcrete>() { Concrete = typeof(TConcrete); return this; }
    public Binder FromInstance(object instance) { Instance = instance; return this; }
    public Binder AsSingle() { Single = true; return this; }
}

/// <summary>AsSingle shares one instance per concrete type across its bindings; otherwise each
/// resolve makes a new one.</summary>
public class DiContainer
{
    readonly List<Binder> _bindings = new();
    readonly Dictionary<Type, object> _singles = new();

    public DiContainer() => Bind<DiContainer>().FromInstance(this);

    public Binder Bind<TContract>() => Add(new Binder { Contracts = new[] { typeof(TContract) }, Concrete = typeof(TContract) });

    public Binder BindInterfacesAndSelfTo<T>() => Add(new Binder { Contracts = typeof(T).GetInterfaces().Append(typeof(T)).ToArray(), Concrete = typeof(T) });

    public T Resolve<T>() => (T)Resolve(typeof(T), null);

    public T ResolveId<T>(object id) => (T)Resolve(typeof(T), id);

    public List<T> ResolveAll<T>() => _bindings.Where(b => b.Contracts.Contains(typeof(T))).Select(Get).Cast<T>().ToList();

    public GameObject InstantiatePrefab(GameObject prefab)
    {
        var copy = UnityEngine.Object.Instantiate(prefab);
        foreach (var behaviour in Host.Tree(copy).SelectMany(g => g.components).OfType<MonoBehaviour>())
            Inject(behaviour);
        return copy;
    }

    /// <summary>
    /// Fills only [Inject] fields; Zenject also injects marked properties and methods.
    /// </summary>
    public void Inject(object target)
    {
        foreach (var field in Host.Fields(target.GetType()))
            if (field.GetCustomAttribute<InjectAttribute>() is { } inject)
                field.SetValue(target, Resolve(field.FieldType, inject.Id));
    }

    Binder Add(Binder binder)
    {
        _bindings.Add(binder);
        return binder;
    }

    /// <summary>
    /// When several bindings match, the last one added wins, whereas Zenject's Resolve throws on
    /// multiple matches.
    /// </summary>
    object Resolve(Type type, object id) =>
        Get(_bindings.LastOrDefault(b => b.Contracts.Contains(type) && Equals(b.Id, id)) ?? throw new InvalidOperationException($"Unable to resolve {type.Name} (id {id ?? "none"})"));

    object Get(Binder binder)
    {
        if (binder.Instance != null)
            return binder.Instance;
        if (!binder.Single)
            return Create(binder.Concrete);
        if (!_singles.TryGetValue(binder.Concrete, out var single))
            _singles[binder.Concrete] = single = Create(binder.Concrete);
        return single;
    }

    object Create(Type type)
    {
        // Takes the constructor with the most parameters and ignores [Inject] on constructors,
        // which Zenject uses to choose among several.
        var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
        var instance = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType, p.GetCustomAttribute<InjectAttribute>()?.Id)).ToArray());
        Inject(instance);
        return instance;
    }
}

public abstract class MonoInstaller : MonoBehaviour
{
    [Inject] protected DiContainer Container;
    public abstract void InstallBindings();
}

/// <summary>On Awake: runs its installers, injects every behaviour of the scene, then initializes
/// each bound IInitializable.</summary>
public class SceneContext : MonoBehaviour
{
    public List<MonoInstaller> Installers = new();
    public DiContainer Container { get; } = new();

    void Awake()
    {
        foreach (var installer in Installers)
        {
            Container.Inject(installer);
            installer.InstallBindings();
        }
        foreach (var behaviour in Host.World.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            Container.Inject(behaviour);
        Container.ResolveAll<IInitializable>().ForEach(i => i.Initialize());
    }
}

public abstract class Signal<TDerived>
{
    readonly List<Action> _listeners = new();
    public void Listen(Action listener) => _listeners.Add(listener);
    public void Unlisten(Action listener) => _listeners.Remove(listener);
    public void Fire() => _listeners.ToList().ForEach(listener => listener());
}

public abstract class Signal<TParam1, TDerived>
{
    readonly List<Action<TParam1>> _listeners = new();
    public void Listen(Action<TParam1> listener) => _listeners.Add(listener);
    public void Unlisten(Action<TParam1> listener) => _listeners.Remove(listener);
    public void Fire(TParam1 value) => _listeners.ToList().ForEach(listener => listener(value));
}
