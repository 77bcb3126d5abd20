// Stands in for DOTween's DG.Tweening.Plugins.Core.PathCore namespace (imported by the game, nothing in it used).
namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class PathCoreNamespace
    {
    }
}
