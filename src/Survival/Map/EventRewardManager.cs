/*
 * A window that grants the rewards of a map event. Open stores the event by id, and Listen needs
 * it. Listen builds one Ingredient per reward item, with a random amount capped at the item's
 * stack size, and shows each one. Taking puts every ingredient into the stack container, finishes
 * the event, saves the player, logs analytics and fires the back signal. Doubling first plays a
 * rewarded video, and only on success doubles each amount up to the stack size and then takes.
 */
using Acme.Analytics;
using Acme.Gui.Abstractions;
using Acme.Gui.Interfaces;
using Acme.Gui.Signals;
using Acme.Advertising;
using Survival.MapEvents;
using Survival.Views.UIPanels;
using System.Collections.Generic;
using Things.Models;
using UnityEngine;
using Zenject;
using Acme.Advertising.Enums;
using Save.Models;
using Survival.Controllers;
using Survival.Signals;
using Survival.Containers.Controllers;
using Survival.Windows;

namespace Survival.Map
{
    public class EventRewardManager : AbstractWindowManager, IOpen<string>
    {
        readonly UIRewardView _view;

        readonly MapEventsManager _eventsManager;
        readonly PlayerManager _playerManager;
        readonly PaidAdvertise _videoProvider;

        readonly Items _itemsDb;
        readonly StackContainer _container;
        readonly OnBack _onBack;
        readonly AnalyticsManager _analyticsManager;

        EventData _currentEvent;
        List<Ingredient> _rewards = new List<Ingredient>();

        public EventRewardManager(UIRewardView view, MapEventsManager eventsManager, PlayerManager playerManager,
            PaidAdvertise videoProvider, Items itemsDB, StackContainer container, OnBack onBack, AnalyticsManager analyticsManager) : base(view)
        {
            _eventsManager = eventsManager;
            _playerManager = playerManager;
            _videoProvider = videoProvider;
            _itemsDb = itemsDB;
            _container = container;
            _onBack = onBack;
            _analyticsManager = analyticsManager;

            _view = view;
            // The rewarded video is preloaded at construction, so OnDouble can show it later.
            _videoProvider.Preload(Advertise.RewardedVideo4);
        }

        public override void Listen()
        {
            // Clearing first keeps rewards from an earlier opening from being added again.
            _rewards.Clear();
            var index = 0;
            foreach (var reward in _currentEvent.Rewards)
            {
                var item = _itemsDb.Get(reward);
                // Amounts start at 1 plus the random value. Example: a random 4 with a stack size
                // of 3 gives min(5, 3) = 3.
                var amount = 1 + _eventsManager.GetRandomAmount();
                //if max stack not enough performs minimum value
                amount = Mathf.Min(amount, item.StackSize);

                _rewards.Add(new Ingredient()
                {
                    Thing = new ThingType(reward),
                    Item = item,
                    Amount = amount
                });
                // index counts from 0 in reward order, so view slot n shows the nth reward.
                _view.SetReward(index++, item.Icon, amount.ToString());
            }

            _view.Listen(OnTake, OnDouble);
            _view.SetDublon(_playerManager.GetPlayerJson().Dublon);
        }


        public override void Unlisten()
        {
            _view.Unlisten();
        }

        void OnDouble()
        {
            _videoProvider.Show(Advertise.RewardedVideo4, OnVideoComplete);
        }

        void OnVideoComplete(AdvertiseResult result)
        {
            // Any result other than Success leaves the amounts unchanged and the window open.
            if (result != AdvertiseResult.Success)
                return;

            var index = 0;
            foreach (var ingredient in _rewards)
            {
                // Example: an amount of 3 with a stack size of 5 becomes min(6, 5) = 5.
                ingredient.Amount = Mathf.Min(ingredient.Amount * 2, ingredient.Item.StackSize);
                _view.SetReward(index++, ingredient.Item.Icon, ingredient.Amount.ToString());
            }

            _analyticsManager.Event("map.islands.double");

            // Taking right after doubling grants the doubled amounts with no further tap.
            OnTake();
        }

        void OnTake()
        {
            foreach (var ingredient in _rewards)
                _container.Put(ingredient.Thing, ingredient.Amount);

            _eventsManager.FinishEvent(_currentEvent.Uid);
            _playerManager.Save();

            _analyticsManager.Event("map.islands.done", new Dictionary<string, object>() {
                { "name", _currentEvent.Uid }
            });
            // Back fires last, after the container, the event state, the save and analytics are
            // all handled.
            _onBack.Fire();
        }



        public void Open(string value)
        {
            _currentEvent = _eventsManager.GetEvent(value);
        }
    }
}
