/*
 * The raft as a map location. Its view members forward to the LocationView injected with the id
 * Raft, and its button starts a game session. The button logs the map-look time from
 * TimeManager.CloseWindow and a play-button event. It then fires the splash window signal and
 * loads the Game scene. Transitions takes that splash window's open signal from the windows
 * controller.
 */
using Acme.Gui.Interfaces;
using LoadLevelManager;
using UnityEngine;
using Zenject;
using Acme.Analytics;
using Survival.Views;
using Acme.Gui.Controllers;
using Survival.Signals;
using Acme.Gui.Signals;
using Survival.Windows;
using Other;

namespace Survival.Map
{
    public class RaftLocationController : ILocation, IPanel
    {
        readonly LocationView _view;

        readonly LevelManager _levelManager;
        readonly AnalyticsManager _analitics;

        readonly Transitions _transitions;

        public RaftLocationController([Inject(Id = "Raft")] LocationView view, LevelManager levelManager, AnalyticsManager analitics, Transitions transitions)
        {
            _view = view;
            _levelManager = levelManager;
            _analitics = analitics;

            _transitions = transitions;
        }

        public string Uid
        {
            get { return "Raft"; }
        }

        public void Attach(Transform parent) { _view.Attach(parent); }
        public void Detach() { _view.Detach(); }

        public void Listen() { _view.Listen(OnButton); }
        public void Unlisten() { _view.Unlisten(); }

        public Vector3 GetPosition() { return _view.GetPosition(); }

        public void OnButton()
        {
            var time = TimeManager.CloseWindow();
            _analitics.Event("window.look.Map", new System.Collections.Generic.Dictionary<string, object>()
            {
                { "Time", time }
            });
            _analitics.Event("game.session.start.playbutton");
            // The splash signal fires before LoadScene; the house button loads the same scene
            // without it.
            _transitions.Splash.Fire();
            _levelManager.LoadScene("Game");
        }

        public void SetState(bool state)
        {
            _view.SetState(state);
        }

        public class Transitions
        {
            public readonly OpenSignal<SplashGameManager> Splash;

            [Inject]
            public Transitions(WindowsController windows)
            {
                Splash = windows.Window<SplashGameManager>();
            }
        }
    }
}
