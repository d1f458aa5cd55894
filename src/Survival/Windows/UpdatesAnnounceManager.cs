/*
 * Hands the view OnBack's Fire while open; WindowsController answers OnBack by popping the top
 * opened window, then unlistening and detaching it.
 */
using Acme.Gui.Abstractions;
using Acme.Gui.Signals;

namespace Survival.Windows;

/// <summary>
/// The updates announcement window; its close button goes back.
/// </summary>
public class UpdatesAnnounceManager : AbstractWindowManager
{
    readonly UpdatesAnnounceView _view;
    readonly OnBack _onBack;

    public UpdatesAnnounceManager(UpdatesAnnounceView view, OnBack onBack) : base(view)
    {
        _view = view;
        _onBack = onBack;
    }

    public override void Listen()
    {
        // Fire is passed as a method group, so each view callback raises OnBack.
        _view.Listen(_onBack.Fire);
    }

    public override void Unlisten()
    {
        _view.Unlisten();
    }
}
