namespace Ixberex
{
    /// <summary>
    /// The framework's own panels; their ids stay clear of the game's UIID values.
    /// </summary>
    public enum EngineUI
    {
        /// <summary>Dimming mask opened under pop-ups (prefab "MyMaskPanel").</summary>
        MaskPanel = 1001,
        /// <summary>Guide highlight overlay; ball drags are ignored while it is open.</summary>
        HighlightMaskPanel = 1002,
    }
}
