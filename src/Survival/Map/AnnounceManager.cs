/*
 * Opens the updates announcement window when the DI container initializes this manager. The
 * _anounceOpened flag lets an instance open it only on its first Initialize call. Transitions
 * takes the window's open signal from the windows controller.
 */
using Acme.Analytics;
using Acme.Cloud.DataService.Interfaces;
using Acme.Gui.Abstractions;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Survival.Controllers;
using Survival.Signals;
using Survival.Windows;
using Zenject;

namespace Survival.Map
{
    public class AnnounceManager : IInitializable
    {
        readonly IDataService _dataService;
        readonly Transitions _transitions;
        readonly MapSignals.ZoomIn _zoomIn;

        bool _anounceOpened;

        public AnnounceManager(IDataService dataService, Transitions transitions)
        {
            _dataService = dataService;
            _transitions = transitions;

        }

        public void Initialize()
        {
            if (_anounceOpened)
                return;

            // The flag is set before firing, so an Initialize call made during the open returns at
            // once.
            _anounceOpened = true;
            Anounce();
        }

        void Anounce()
        {
            _transitions.Announce.Fire();                
        }

        public class Transitions
        {
            public readonly OpenSignal<UpdatesAnnounceManager> Announce;

            [Inject]
            public Transitions(WindowsController window)
            {
                Announce = window.Window<UpdatesAnnounceManager>();
            }
        }
    }
}
