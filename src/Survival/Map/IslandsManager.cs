/*
 * A panel whose Uid is set only privately and whose Attach, Detach, Listen and Unlisten do
 * nothing. It holds references for camera shots, timelines, the zoom dummy, the player and
 * locations.
 */
using Acme.Gui.Controllers;
using Acme.Gui.Interfaces;
using Acme.Joys;
using DG.Tweening;
using Save.Models;
using Survival.Controllers;
using Survival.MapEvents;
using Survival.Signals;
using Survival.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Zenject;

namespace Survival.Map
{
    public class IslandsManager : IPanel
    {
        CameraShot _currentShot;

        readonly TimelineAsset[] _timelineAssets;
        readonly PlayableDirector _playableDirector;
        readonly MapSignals.ZoomIn _zoomIn;
        readonly Dummy _dummy;
        readonly PlayerManager _playerManager;
        readonly JoysPlayer _joys;

        readonly MarkerManager _locations;
        readonly List<ILocation> _panels = new List<ILocation>();


        public string Uid { get; private set; }

        public void Attach(Transform parent)
        {
        }

        public void Detach()
        {
        }

        public void Listen()
        {
        }

        public void Unlisten()
        {
        }

        ILocation Find(string search)
        {
            // Single returns the one location in _panels whose Uid matches, and throws if none
            // matches or if more than one does.
            return _panels.Single(x => x.Uid == search);
        }
    }
}
