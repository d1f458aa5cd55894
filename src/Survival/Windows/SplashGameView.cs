/*
 * An empty view that SplashGameManager shows and hides through the base class's Attach and Detach.
 */
using Acme.Gui.BindableView;

namespace Survival.Windows;

public class SplashGameView : AbstractView { }
