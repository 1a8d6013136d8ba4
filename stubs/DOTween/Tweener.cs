// Stand-in for DOTween's Tweener: a tween of one value from its start to an end value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener() : base(DOTween.defaultEaseType)
        {
        }
    }
}
