using Acme.Gui.Abstractions;

namespace Survival.Windows;

/// <summary>
/// The splash window that covers the load of the game scene.
/// </summary>
public class SplashGameManager : AbstractWindowManager
{
    public SplashGameManager(SplashGameView view) : base(view) { }
}
