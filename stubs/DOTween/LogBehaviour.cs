// Stand-in for DOTween's LogBehaviour (accepted by DOTween.Init; the stand-in logs only errors caught in safe mode).
namespace DG.Tweening
{
    public enum LogBehaviour
    {
        ErrorsOnly
    }
}
