/*
 * Two-value chapter state; Locked is 0, so a default ChapterState is Locked.
 */
namespace SydaTia.Game
{
    public enum ChapterState
    {
        Locked,
        Unlocked,
    }
}
