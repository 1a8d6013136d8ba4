// Stand-in for Spine's SkeletonGraphic: a UI skeleton animation; nothing of it is animated here.
namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
    }
}
