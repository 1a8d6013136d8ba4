namespace Ixberex
{
    /// <summary>
    /// Base of saved data parts. The recorder is not saved (it is not public), so it is attached
    /// again after every load.
    /// </summary>
    public class DataDirtyHandler
    {
        protected DataDirtyRecorder m_Recorder;

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_Recorder = recorder;
        }

        public DataDirtyRecorder GetDirtyRecorder()
        {
            return m_Recorder;
        }

        /// <summary>
        /// Marks the save changed; does nothing while no recorder is attached.
        /// </summary>
        public void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.SetDirty();
            }
        }
    }
}
