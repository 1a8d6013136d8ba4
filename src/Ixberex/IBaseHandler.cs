namespace Ixberex
{
    /// <summary>
    /// A reward handler found by class name through HandlerMgr.
    /// </summary>
    public interface IBaseHandler
    {
        void handler(int amount, params object[] param);
    }
}
