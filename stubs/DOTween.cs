// Stand-in for DOTween (DG.Tweening): only DOVirtual.DelayedCall, run on the stand-in engine's frame clock.
namespace DG.Tweening;

public delegate void TweenCallback();

public static class DOVirtual
{
    public static void DelayedCall(float delay, TweenCallback callback) => UnityEngine.Host.After(delay, () => callback());
}
