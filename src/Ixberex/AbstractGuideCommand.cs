using System;

namespace Ixberex
{
    /// <summary>
    /// One step of a guide: given its parameters, started by the guide's runner (StartStep), and
    /// finished by itself (FinishStep), which tells the runner, or ended by the runner (EndStep).
    /// </summary>
    public abstract class AbstractGuideCommand
    {
        private Action<AbstractGuideCommand> m_OnStepFinish;

        public abstract void SetParam(object[] pv);

        protected abstract void OnStart();

        protected abstract void OnFinish(bool forceClean);

        /// <summary>
        /// Starts the step; onStepFinish hears when the step is done.
        /// </summary>
        public void StartStep(Action<AbstractGuideCommand> onStepFinish)
        {
            m_OnStepFinish = onStepFinish;
            OnStart();
        }

        /// <summary>
        /// Called by the runner to end the step itself, whether or not it has finished: it cleans
        /// the step up and tells the runner nothing.
        /// </summary>
        public void EndStep()
        {
            OnFinish(true);
        }

        /// <summary>
        /// Called by the command when its step is done: it ends the step, then tells the runner.
        /// </summary>
        protected void FinishStep()
        {
            OnFinish(false);
            if (m_OnStepFinish != null)
            {
                m_OnStepFinish(this);
            }
        }
    }
}
