using System;

namespace Ixberex
{
    /// <summary>
    /// One step of a guide: given its parameters, started, and finished either by itself
    /// (FinishStep) or from outside.
    /// </summary>
    public abstract class AbstractGuideCommand
    {
        private bool m_IsRunning;

        /// <summary>
        /// Raised when the command finishes its step by itself.
        /// </summary>
        public event Action<AbstractGuideCommand> onStepFinish;

        public bool isRunning
        {
            get
            {
                return m_IsRunning;
            }
        }

        public abstract void SetParam(object[] pv);

        public void StartCommand()
        {
            m_IsRunning = true;
            OnStart();
        }

        /// <summary>
        /// Ends the step from outside; forceClean asks for a clean-up even if the step was not done.
        /// </summary>
        public void FinishCommand(bool forceClean)
        {
            if (!m_IsRunning)
            {
                return;
            }
            m_IsRunning = false;
            OnFinish(forceClean);
        }

        protected abstract void OnStart();

        protected abstract void OnFinish(bool forceClean);

        /// <summary>
        /// Called by the command when its step is done.
        /// </summary>
        protected void FinishStep()
        {
            if (!m_IsRunning)
            {
                return;
            }
            FinishCommand(false);
            if (onStepFinish != null)
            {
                onStepFinish(this);
            }
        }
    }
}
