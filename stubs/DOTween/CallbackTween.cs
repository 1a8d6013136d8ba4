// Stand-in for a DOTween sequence callback: a zero-length item whose completion is the callback.
namespace DG.Tweening
{
    internal sealed class CallbackTween : Tween
    {
        internal CallbackTween(TweenCallback callback) : base(Ease.Linear)
        {
            m_OnComplete = callback;
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float eased, int loop)
        {
        }
    }
}
