/*
 * The house as a map location. Its view members forward to the LocationView injected with the id
 * House, and its button leaves the map. The button takes the time from TimeManager.CloseWindow and
 * logs it under window.look.Map. It then logs a play-button session start and loads the Game
 * scene.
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
using Other;

namespace Survival.Map
{
    public class HouseLocationController : ILocation, IPanel
    {
        readonly LocationView _view;
        readonly LevelManager _levelManager;
        readonly AnalyticsManager _analitics;

        public HouseLocationController([Inject(Id = "House")] LocationView view, LevelManager levelManager, AnalyticsManager analitics)
        {
            _view = view;
            _levelManager = levelManager;
            _analitics = analitics;
        }   

        public string Uid
        {
            get { return "House"; }
        }

        public void Attach(Transform parent) { _view.Attach(parent); }
        public void Detach() { _view.Detach(); }

        public void Listen() { _view.Listen(OnButton); }
        public void Unlisten() { _view.Unlisten(); }

        public Vector3 GetPosition() { return _view.GetPosition(); }

        public void OnButton()
        {
            // Both analytics events are logged before LoadScene is called.
            var time = TimeManager.CloseWindow();
            _analitics.Event("window.look.Map", new System.Collections.Generic.Dictionary<string, object>()
            { 
                { "Time", time }
            });
            _analitics.Event("game.session.start.playbutton");
            _levelManager.LoadScene("Game");            
        }

        public void SetState(bool state)
        {
            _view.SetState(state);
        }
    }
}
