/*
 * Presents the boat island as a map location. Every ILocation and IPanel member forwards to the
 * LocationView injected with the id BoatIsland, and Uid returns that same string. Listen hands
 * OnButton to the view as its button callback. GetPosition is the point that
 * MapCameraManager.ZoomIn moves its dummy to.
 */
using Acme.Gui.Interfaces;
using LoadLevelManager;
using UnityEngine;
using Zenject;
using Acme.Analytics;
using Survival.Views;
using Acme.Gui.Controllers;
using Survival.Windows;
using Survival.Containers.Controllers;
using Survival.Signals;
using Survival.Views.UIPanels;
using Survival.Controllers;

namespace Survival.Map
{
    public class BoatLocationController : ILocation, IPanel
    {
        readonly LocationView _view;
        public BoatLocationController([Inject(Id = "BoatIsland")] LocationView view)
        {
            _view = view;
        }

        public string Uid
        {
            get { return "BoatIsland"; }
        }

        public void Attach(Transform parent) { _view.Attach(parent); }
        public void Detach() { _view.Detach(); }

        public void Listen() { _view.Listen(OnButton); }
        public void Unlisten() { _view.Unlisten(); }

        public Vector3 GetPosition() { return _view.GetPosition(); }

        public void SetState(bool state)
        {
            _view.SetState(state);
        }


        public void OnButton()
        {
        }
    }
}
