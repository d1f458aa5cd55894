/*
 * Moves the map camera between a close and a far shot by playing timelines on a PlayableDirector.
 * ZoomIn puts the dummy at the location and plays timeline 0, while ZoomOut plays timeline 1.
 * IsPlaying is set when a timeline starts and is cleared by a DOTween delayed call after the
 * director's duration. Both zooms are ignored while it is set. Scrolling is off while zoomed in,
 * and a misclick fires the zoom-out signal only while the zoom button is active.
 */
using Acme.Gui.Interfaces;
using Acme.Joys;
using DG.Tweening;
using Survival.Signals;
using Survival.Windows;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Survival.Map
{
    public class MapCameraManager : IPanel
    {
        CameraShot _currentShot;

        readonly CameraPanel _view;
        readonly PlayableDirector _playableDirector;
        readonly TimelineAsset[] _timeLines;
        readonly Dummy _dummy;
        readonly JoysPlayer _joys;
        readonly MapSignals.ZoomOut _zoomOut;
        readonly MapSignals.Misclick _misclick;

        /// <summary>
        /// _zoom records whether ZoomIn has run since the last ZoomOut, and ZoomOut acts only when
        /// it is true.
        /// </summary>
        bool _zoom;
        /// <summary>
        /// Holds the last value passed to ActiveZoomButton, and gates whether a misclick zooms out.
        /// </summary>
        bool _zoomOutActive;

        public MapCameraManager(CameraPanel view, PlayableDirector playableDirector, TimelineAsset[] timeLines, Dummy dummy,
            JoysPlayer joys, MapSignals.ZoomOut zoomOut, MapSignals.Misclick misclick)
        {
            _view = view;
            _playableDirector = playableDirector;
            _timeLines = timeLines;
            _dummy = dummy;
            _joys = joys;
            _zoomOut = zoomOut;
            _misclick = misclick;
            // The view receives the JoysPlayer at construction, before any Listen call.
            _view.Init(_joys);
        }
        public bool IsPlaying { get; private set; }

        public void Listen()
        {
            _misclick.Listen(OnMissClick);
            _view.Listen(OnZoomOut);
        }

        public void Unlisten()
        {
            _view.Unlisten();
            _misclick.Unlisten(OnMissClick);
        }

        public void ZoomIn(ILocation location)
        {
            // Ignored while a timeline plays, as ZoomOut is, so the shot never says close while the
            // camera stays far.
            if (location == null || IsPlaying)
                return;

            // A ZoomIn while already close skips both the dummy move and the timeline, so the
            // camera does not move to the new location, though scrolling is still disabled and
            // _zoom set.
            if (_currentShot != CameraShot.Close)
            {
                _dummy.SetPosition(location.GetPosition());
                PlayCamera(_timeLines[0]);
                _currentShot = CameraShot.Close;
            }

            _view.DisableScroll();

            _zoom = true;
        }

        public void ZoomOut()
        {
            // Without an earlier ZoomIn this does nothing, so repeated zoom-out signals play
            // timeline 1 only once.
            if (IsPlaying || !_zoom)
                return;

            PlayCamera(_timeLines[1]);
            _currentShot = CameraShot.Far;

            _view.EnableScroll();
            _zoom = false;
        }

        public void ActiveZoomButton(bool active)
        {
            _zoomOutActive = active;
            _view.ActiveZoomButton(active);
        }

        void OnMissClick()
        {
            if (_zoomOutActive)
                _zoomOut.Fire();
        }

        void OnZoomOut()
        {
            _zoomOut.Fire();
        }

        /// <summary>
        /// A request is dropped while another timeline plays; ZoomIn and ZoomOut return before
        /// calling it then.
        /// </summary>
        void PlayCamera(TimelineAsset asset)
        {
            if (!IsPlaying)
            {
                IsPlaying = true;
                _playableDirector.Play(asset, DirectorWrapMode.Hold);
                // The delay is the director's duration read after Play has set the asset. Hold
                // mode keeps the last frame once the timeline ends.
                DOVirtual.DelayedCall((float)_playableDirector.duration, Hold);
            }
        }
        private void Hold()
        {
            IsPlaying = false;
        }

        public string Uid
        {
            get { return "CameraManager"; }
        }

        public void Attach(Transform parent)
        {
            _view.Attach(parent);
        }

        public void Detach()
        {
            _view.Detach();
        }
    }
}
