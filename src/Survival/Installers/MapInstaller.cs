/*
 * Wires the Map scene into one container: the map signals and OnBack, the map root and the Windows
 * transform, the window controller and framework services, the save and item data, each location's
 * view and controller, then the camera, event, reward and window managers. Every binding is
 * AsSingle or an instance, so all managers share one PlayerManager and one of each signal.
 * MapManager is bound with its interfaces, so Zenject calls its Initialize once binding is done,
 * and that call brings the map up.
 */
using Acme.Advertising;
using Acme.Analytics;
using Acme.Cloud.DataService.Interfaces;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Joys;
using Acme.Localization.Interfaces;
using LoadLevelManager;
using Survival.Containers.Controllers;
using Survival.Controllers;
using Survival.Map;
using Survival.MapEvents;
using Survival.Signals;
using Survival.Views;
using Survival.Views.UIPanels;
using Survival.Windows;
using Things.Models;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Zenject;

namespace Survival.Installers;

/// <summary>
/// Binds what the Map scene uses: the scene's objects, the locations and their views by id, the
/// panels, and the window framework with its windows.
/// </summary>
public class MapInstaller : MonoInstaller
{
    [SerializeField] Transform _map;
    [SerializeField] Transform _windows;
    [SerializeField] LocationView[] _locations;
    [SerializeField] CameraPanel _cameraPanel;
    [SerializeField] PlayableDirector _director;
    [SerializeField] TimelineAsset[] _timelines;
    [SerializeField] Dummy _dummy;
    [SerializeField] EventPanel _eventPanel;
    [SerializeField] UIRewardView _rewardView;
    [SerializeField] UpdatesAnnounceView _announceView;
    [SerializeField] SplashGameView _splashView;

    public override void InstallBindings()
    {
        Container.Bind<MapSignals.ZoomIn>().AsSingle();
        Container.Bind<MapSignals.ZoomOut>().AsSingle();
        Container.Bind<MapSignals.Misclick>().AsSingle();
        Container.Bind<OnBack>().AsSingle();
        // Bound without an id, this is the Transform MapManager receives as its root;
        // WindowsController asks for the one with the Windows id instead.
        Container.Bind<Transform>().FromInstance(_map);
        Container.Bind<Transform>().WithId("Windows").FromInstance(_windows);
        Container.Bind<WindowsController>().AsSingle();
        Container.Bind<AnalyticsManager>().AsSingle();
        Container.Bind<LevelManager>().AsSingle();
        Container.Bind<JoysPlayer>().AsSingle();
        Container.Bind<IDataService>().To<DataService>().AsSingle();
        Container.Bind<ILocalization>().To<Localization>().AsSingle();
        Container.Bind<PaidAdvertise>().AsSingle();
        Container.Bind<PlayerManager>().AsSingle();
        Container.Bind<Items>().AsSingle();
        Container.Bind<StackContainer>().AsSingle();
        Container.Bind<MapEventsManager>().AsSingle();

        foreach (var view in _locations)
            Container.Bind<LocationView>().WithId(view.name).FromInstance(view);
        // MapManager asks LocationFactory for these five uids from its own list, so adding a
        // location means changing Scenes, this list and MapManager together.
        Container.Bind<ILocation>().WithId("House").To<HouseLocationController>().AsSingle();
        Container.Bind<ILocation>().WithId("Raft").To<RaftLocationController>().AsSingle();
        Container.Bind<ILocation>().WithId("BoatIsland").To<BoatLocationController>().AsSingle();
        Container.Bind<ILocation>().WithId("Islands").To<IslandsLocationController>().AsSingle();
        Container.Bind<ILocation>().WithId("Temple").To<TempleLocationController>().AsSingle();
        Container.Bind<RaftLocationController.Transitions>().AsSingle();
        Container.Bind<LocationFactory>().AsSingle();

        Container.Bind<CameraPanel>().FromInstance(_cameraPanel);
        Container.Bind<PlayableDirector>().FromInstance(_director);
        Container.Bind<TimelineAsset[]>().FromInstance(_timelines);
        Container.Bind<Dummy>().FromInstance(_dummy);
        Container.Bind<MapCameraManager>().AsSingle();

        Container.Bind<EventPanel>().FromInstance(_eventPanel);
        Container.Bind<EventPanelManager>().AsSingle();
        Container.Bind<EventPanelManager.Transitions>().AsSingle();
        Container.Bind<UIRewardView>().FromInstance(_rewardView);
        Container.Bind<EventRewardManager>().AsSingle();

        Container.Bind<UpdatesAnnounceView>().FromInstance(_announceView);
        Container.Bind<UpdatesAnnounceManager>().AsSingle();
        Container.Bind<SplashGameView>().FromInstance(_splashView);
        Container.Bind<SplashGameManager>().AsSingle();
        // Binding with its interfaces means any Zenject lifecycle interface AnnounceManager
        // implements is also called.
        Container.BindInterfacesAndSelfTo<AnnounceManager>().AsSingle();
        Container.Bind<AnnounceManager.Transitions>().AsSingle();

        // Although it comes last, Initialize runs only after all bindings are installed, whatever
        // their order.
        Container.BindInterfacesAndSelfTo<MapManager>().AsSingle();
    }
}
