// Stand-in for the studio's Acme framework (windows, views, analytics, localization, advertising, Joys,
// cloud data), only the members this project calls, written from its callers. Not the framework itself.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Acme.Advertising.Enums;
using Acme.Gui.BindableView;
using Acme.Gui.Interfaces;
using Acme.Gui.Signals;
using UnityEngine;
using Zenject;

namespace Acme.Gui.Interfaces
{
    public interface IPanel
    {
        string Uid { get; }
        void Attach(Transform parent);
        void Detach();
        void Listen();
        void Unlisten();
    }

    public interface IOpen<T>
    {
        void Open(T value);
    }
}

namespace Acme.Gui.BindableView
{
    public abstract class AbstractView : MonoBehaviour
    {
        /// <summary>Parents the view and shows it.</summary>
        public virtual void Attach(Transform parent)
        {
            transform.parent = parent;
            gameObject.SetActive(true);
        }

        public virtual void Detach() => gameObject.SetActive(false);
    }
}

namespace Acme.Gui.Abstractions
{
    public abstract class AbstractWindowManager : IPanel
    {
        readonly AbstractView _view;
        protected AbstractWindowManager(AbstractView view) => _view = view;
        public string Uid => GetType().Name;
        public void Attach(Transform parent) => _view.Attach(parent);
        public void Detach() => _view.Detach();
        public virtual void Listen() { }
        public virtual void Unlisten() { }
    }
}

namespace Acme.Gui.Signals
{
    public class OpenSignal<T>
    {
        readonly Action _open;
        public OpenSignal(Action open) => _open = open;
        public void Fire() => _open();
    }

    public class OnBack : Signal<OnBack> { }
}

namespace Acme.Gui.Controllers
{
    // Here, not in Acme.Gui.Signals, as EventPanelManager reaches it through this namespace alone.
    public class OpenSignal<T, TArg>
    {
        readonly Action<TArg> _open;
        public OpenSignal(Action<TArg> open) => _open = open;
        public void Fire(TArg value) => _open(value);
    }

    /// <summary>Opens windows resolved from the container under the windows root; OnBack closes the
    /// top one.</summary>
    public class WindowsController
    {
        readonly DiContainer _container;
        readonly Transform _root;
        readonly Stack<IPanel> _opened = new();

        public WindowsController(DiContainer container, OnBack onBack, [Inject(Id = "Windows")] Transform root)
        {
            _container = container;
            _root = root;
            onBack.Listen(Back);
        }

        public OpenSignal<T> Window<T>() where T : IPanel => new(() => Show(_container.Resolve<T>()));

        public OpenSignal<T, TArg> Window<T, TArg>() where T : IPanel, IOpen<TArg> => new(value =>
        {
            var window = _container.Resolve<T>();
            window.Open(value);
            Show(window);
        });

        void Show(IPanel window)
        {
            window.Attach(_root);
            window.Listen();
            _opened.Push(window);
        }

        void Back()
        {
            if (!_opened.TryPop(out var window))
                return;
            window.Unlisten();
            window.Detach();
        }
    }
}

namespace Acme.Analytics
{
    /// <summary>Logs each event and keeps it.</summary>
    public class AnalyticsManager
    {
        public readonly List<(string Name, Dictionary<string, object> Parameters)> Events = new();

        public void Event(string name, Dictionary<string, object> parameters = null)
        {
            Events.Add((name, parameters));
            Debug.Log($"analytics: {name} {(parameters == null ? "" : string.Join(", ", parameters))}");
        }
    }
}

namespace Acme.Localization.Interfaces
{
    public interface ILocalization
    {
        string Get(string key);
    }

    /// <summary>Reads Resources/Localization.json (key to text); a key without text answers itself.</summary>
    public class Localization : ILocalization
    {
        readonly Dictionary<string, string> _texts = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>("Localization").text);
        public string Get(string key) => _texts.GetValueOrDefault(key, key);
    }
}

namespace Acme.Advertising.Enums
{
    public enum Advertise { RewardedVideo4 }
    public enum AdvertiseResult { Success, Skipped, Failed }
}

namespace Acme.Advertising
{
    /// <summary>Shows no ad: a preloaded one calls back with Result, which the host sets; one not
    /// preloaded fails.</summary>
    public class PaidAdvertise
    {
        readonly HashSet<Advertise> _preloaded = new();
        public AdvertiseResult Result = AdvertiseResult.Success;
        public void Preload(Advertise ad) => _preloaded.Add(ad);
        public void Show(Advertise ad, Action<AdvertiseResult> callback) => callback(_preloaded.Contains(ad) ? Result : AdvertiseResult.Failed);
    }
}

namespace Acme.Joys
{
    public class JoysPlayer { }
}

namespace Acme.Cloud.DataService.Interfaces
{
    public interface IDataService { }
    public class DataService : IDataService { }
}
