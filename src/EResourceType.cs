namespace SydaTia.Game
{
    /// <summary>
    /// Kind of a flip-game reward (TDFlipGame.type): 0 is cash.
    /// </summary>
    public enum EResourceType
    {
        Token = 1,
    }
}
