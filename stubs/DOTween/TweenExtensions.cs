// Stand-in for DOTween's TweenExtensions: controls on a tween itself.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// With complete the tween first jumps to its end and calls OnComplete (not for infinite loops).
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null && t.m_IsActive)
            {
                t.DoKill(complete);
                TweenManager.Remove(t);
            }
        }

        public static void Complete(this Tween t)
        {
            t.Kill(true);
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.m_IsActive;
        }
    }
}
