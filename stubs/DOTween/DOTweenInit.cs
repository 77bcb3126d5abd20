// Stands in for DOTween's IDOTweenInit, LogBehaviour and TweenCallback.
namespace DG.Tweening
{
    public interface IDOTweenInit
    {
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    public delegate void TweenCallback();
}
