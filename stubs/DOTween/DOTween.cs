// Stand-in for DOTween's static entry point.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>The ease new tweeners get (sequences are Linear).</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        /// <summary>
        /// The stand-in always runs in safe mode and logs only the errors caught there.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }
    }
}
