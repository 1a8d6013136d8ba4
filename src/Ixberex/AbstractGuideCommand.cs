namespace Ixberex
{
    /// <summary>
    /// One step of a guide: given its parameters, started, and finished by itself (FinishStep).
    /// Nothing here runs guide commands, so FinishStep has nothing to report to.
    /// </summary>
    public abstract class AbstractGuideCommand
    {
        public abstract void SetParam(object[] pv);

        protected abstract void OnStart();

        protected abstract void OnFinish(bool forceClean);

        /// <summary>
        /// Called by the command when its step is done.
        /// </summary>
        protected void FinishStep()
        {
        }
    }
}
