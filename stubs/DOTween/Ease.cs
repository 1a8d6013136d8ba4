// Stand-in for DOTween's Ease: the ease names the game uses, in DOTween's order; EaseCurves evaluates them.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutSine,
        OutQuad,
        InOutQuad,
        InOutCubic,
        OutElastic,
        InBack,
        OutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }
}
