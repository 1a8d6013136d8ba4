namespace Ixberex
{
    /// <summary>
    /// Change flag shared by the parts of a save; DataClassHandler saves when it is set.
    /// </summary>
    public class DataDirtyRecorder
    {
        private bool m_IsDirty;

        public bool isDirty
        {
            get
            {
                return m_IsDirty;
            }
        }

        public void SetDirty()
        {
            m_IsDirty = true;
        }

        public void Clear()
        {
            m_IsDirty = false;
        }
    }
}
