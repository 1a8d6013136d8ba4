/*
 * SDK event ids from 2000; OnFBRefreshPlayerInfoEvent takes the next value, 2001.
 */
namespace Ixberex
{
    public enum SDKEventID
    {
        OnFBLoginEvent = 2000,
        OnFBRefreshPlayerInfoEvent,
    }
}
