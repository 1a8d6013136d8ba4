namespace Ixberex
{
    /// <summary>
    /// What a panel did with the back key. Only PROCESS_AND_BLOCK stops it from reaching the
    /// open panels below.
    /// </summary>
    public enum BackKeyCodeResult
    {
        NONE,
        PROCESS_AND_BLOCK,
    }
}
