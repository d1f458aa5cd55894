/*
 * Shows one map event in a panel and lets the player start it with dublons or open its reward
 * window. Open looks up the event by id and refreshes the view, using localization keys built from
 * the event Uid. Starting deducts the price from the player data, starts the event, refreshes the
 * panel and logs analytics. Getting a reward fires the reward window with the event Uid.
 */
using System.Collections.Generic;
using Acme.Analytics;
using Acme.Gui.BindableView;
using Acme.Gui.Controllers;
using Acme.Gui.Interfaces;
using Acme.Localization.Interfaces;
using Save.Models;
using Survival.Controllers;
using Survival.MapEvents;
using Things.Models;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using TMPro;
using DG.Tweening;


namespace Survival.Map
{
    public class EventPanelManager : IPanel
    {
        EventData _active;

        readonly EventPanel _view;
        readonly Transitions _transitions;
        readonly MapEventsManager _events;
        readonly PlayerManager _player;
        readonly ILocalization _localization;
        readonly AnalyticsManager _analyticsManager;

        public EventPanelManager(EventPanel view, Transitions transitions, MapEventsManager events, PlayerManager player, ILocalization localization, AnalyticsManager analyticsManager)
        {
            _view = view;
            _transitions = transitions;
            _events = events;
            _player = player;
            _localization = localization;
            _analyticsManager = analyticsManager;
        }
        public string Uid
        {
            get { return "EventPanel"; }
        }

        public void Attach(Transform parent)
        {
            _view.Attach(parent);
        }
        public void Detach()
        {
            _view.Detach();
        }

        public void Listen()
        {
            _view.Listen(OnStartEvent, OnGetReward);
        }
        public void Unlisten()
        {
            _view.Unlisten();
        }

        public void Open(string value)
        {
            // _active stays set until the next Open, and both OnStartEvent and OnGetReward read
            // it.
            _active = _events.GetEvent(value);
            Refresh();
        }

        public void Hide()
        {
            _view.Hide();
        }

        void OnStartEvent()
        {
            var player = _player.GetPlayerJson();
            // An exactly equal balance is enough: with 10 dublons and a price of 10, the event
            // starts and leaves 0.
            if (player.Dublon < _active.DublonPrice)
                return;

            // No save call follows this change here; EventRewardManager saves the player after the
            // reward is taken.
            player.Dublon -= _active.DublonPrice;
            _events.StartEvent(_active.Uid);
            _view.SetDublon(player.Dublon);
                        
            Refresh();
            _analyticsManager.Event("map.islands.start", new Dictionary<string, object>()
            {
                {"name", _active.Uid }
            });
        }

        void OnGetReward()
        {
            _transitions.EventReward.Fire(_active.Uid);
        }

        void Refresh()
        {
            if (_active == null)
                return;
           
            // The last argument is true only while no event is started, so the refresh after
            // StartEvent passes false.
            _view.SetEvent(
                _localization.Get($"{_active.Uid}.Name"), 
                _localization.Get($"{_active.Uid}.Description"),
                _active,
                !_events.IsEventStarted());

            // A new player is shown 0 without reading any player data.
            _view.SetDublon(_player.IsNewPlayer ? 0 : _player.GetPlayerJson().Dublon);

        }

        public class Transitions
        {
            public readonly OpenSignal<EventRewardManager, string> EventReward;

            [Inject]
            public Transitions(WindowsController window)
            {
                EventReward = window.Window<EventRewardManager, string>();
            }
        }
    }
}
