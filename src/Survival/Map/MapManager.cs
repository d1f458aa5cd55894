/*
 * On Initialize, it marks the open time in TimeManager and creates the five locations through
 * LocationFactory. It then attaches them, then the camera and event panel managers, under the map
 * root, calling Listen after Attach on each. Finally it forwards every ZoomOut signal to the
 * camera manager. Zenject calls Initialize after binding through the IInitializable binding
 * MapInstaller makes.
 */
using Acme.Gui.Interfaces;
using Other;
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace Survival.Map;

/// <summary>
/// Starts the map: its timer, the five locations and the camera and event panels, and hands
/// ZoomOut on to the camera.
/// </summary>
public class MapManager : IInitializable
{
    /// <summary>
    /// The array order is the attach order, and these uids must match the ILocation ids in
    /// MapInstaller.
    /// </summary>
    static readonly string[] Locations = { "House", "Raft", "BoatIsland", "Islands", "Temple" };

    readonly LocationFactory _locationFactory;
    readonly MapCameraManager _cameraManager;
    readonly EventPanelManager _eventPanelManager;
    readonly MapSignals.ZoomOut _zoomOut;
    readonly Transform _root;

    public MapManager(LocationFactory locationFactory, MapCameraManager cameraManager, EventPanelManager eventPanelManager,
        MapSignals.ZoomOut zoomOut, Transform root)
    {
        _locationFactory = locationFactory;
        _cameraManager = cameraManager;
        _eventPanelManager = eventPanelManager;
        _zoomOut = zoomOut;
        _root = root;
    }

    public void Initialize()
    {
        TimeManager.OpenWindow();

        foreach (var uid in Locations)
            Show(_locationFactory.Create(uid));
        Show(_cameraManager);
        Show(_eventPanelManager);

        _zoomOut.Listen(_cameraManager.ZoomOut);
    }

    void Show(IPanel panel)
    {
        panel.Attach(_root);
        panel.Listen();
    }
}
