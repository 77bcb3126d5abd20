// Stands in for DOTween's DG.Tweening.Plugins.Options.VectorOptions (a type argument only).
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }
}
