namespace Ixberex
{
    /// <summary>
    /// Keys of the const table; each name is a Key cell of const.txt.
    /// </summary>
    public enum ConstType
    {
        SOUND_DEFAULT_BUTTON,
        SOUND_CANCEL,
    }
}
