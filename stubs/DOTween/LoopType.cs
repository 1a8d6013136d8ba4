// Stand-in for DOTween's LoopType.
namespace DG.Tweening
{
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Odd loops play backwards.</summary>
        Yoyo,
        /// <summary>Each loop goes on from where the last one ended by the same change.</summary>
        Incremental
    }
}
