namespace Ixberex
{
    /// <summary>
    /// Root of a save file handled by DataClassHandler.
    /// </summary>
    public class IDataClass : DataDirtyHandler
    {
        /// <summary>
        /// Fills defaults for a new save.
        /// </summary>
        public virtual void InitWithEmptyData()
        {
        }

        /// <summary>
        /// Called after a load: create missing parts, attach recorders again.
        /// </summary>
        public virtual void OnDataLoadFinish()
        {
        }
    }
}
