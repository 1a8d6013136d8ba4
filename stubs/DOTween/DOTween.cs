// Stand-in for DOTween's static entry point.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>The ease new tweeners get (sequences are Linear).</summary>
        public static Ease defaultEaseType = Ease.OutQuad;
        /// <summary>When on, an error inside a tween kills it and is logged instead of thrown.</summary>
        public static bool useSafeMode = true;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (useSafeMode.HasValue)
            {
                DOTween.useSafeMode = useSafeMode.Value;
            }
            if (logBehaviour.HasValue)
            {
                DOTween.logBehaviour = logBehaviour.Value;
            }
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        /// <summary>
        /// Kills the tweens whose target is the given object; with complete they first jump to their end and call OnComplete.
        /// </summary>
        public static int Kill(object target, bool complete = false)
        {
            if (target == null)
            {
                return 0;
            }
            return TweenManager.Kill(target, complete);
        }

        public static int KillAll(bool complete = false)
        {
            return TweenManager.Kill(null, complete);
        }
    }
}
