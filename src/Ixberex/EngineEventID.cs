/*
 * Engine event ids, numbered from 1000, apart from the SDK ids starting at 2000.
 */
namespace Ixberex
{
    public enum EngineEventID
    {
        OnPanelUpdate = 1000,
    }
}
