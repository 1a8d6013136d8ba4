// Stand-in for DOTween's RotateMode.
namespace DG.Tweening
{
    public enum RotateMode
    {
        /// <summary>The shortest way to the given angles (per axis, never more than 180 degrees).</summary>
        Fast,
        /// <summary>From the current angles to the given ones, the whole difference.</summary>
        FastBeyond360,
        /// <summary>Adds the given rotation on the object's own axes.</summary>
        LocalAxisAdd
    }
}
