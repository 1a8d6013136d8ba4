/*
 * Static helpers that build DOTween sequences for UI motions: scale pulses, rocking rotations,
 * moves along local X or Y, and fade flashes. Most read the current local scale, rotation or
 * position as their base. They chain tweens with Append so the steps play one after another, then
 * set loops, ease and delay on the whole sequence. The Sequence is returned to the caller to keep
 * or kill.
 */
using SydaTia.Game;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class Anim
    {
        /// <summary>
        /// 呼吸特效
        /// </summary>
        public static Sequence PlayBreathEffect(Transform transform, float duration, float delay, int loop = -1)
        {
            // The base is the scale at call time. With a base of 1, the transform jumps to 0.95,
            // grows to 1.1 over duration, then shrinks back to 0.95, so one cycle lasts 2 ×
            // duration.
            var defaultScale = transform.localScale;
            var endScale = defaultScale * 0.95f;
            transform.localScale = endScale;

            var seq = DOTween.Sequence();
            // Each step keeps its own InOutSine ease. Linear ease and the delay apply to the
            // sequence, and a loop count of -1 repeats without end.
            return seq.Append(transform.DOScale(defaultScale * 1.1f, duration).SetEase(Ease.InOutSine))
                .Append(transform.DOScale(endScale, duration).SetEase(Ease.InOutSine))
                .SetLoops(loop).SetEase(Ease.Linear).SetDelay(delay);
        }

        /// <summary>
        /// 点击反馈（回弹）
        /// </summary>
        public static Sequence PlayJellyEffect(Transform transform, float s, float dur, int loop = -1)
        {
            // Scales to s times the current scale and back, 0.1 seconds per step. For example, s =
            // 1.2 on a unit scale gives 1.2 then 1.0.
            var _scale = transform.localScale;
            var seq = DOTween.Sequence();
            return seq.Append(transform.DOScale(_scale * s, 0.1f))
                .Append(transform.DOScale(_scale, 0.1f))
                .SetLoops(loop).SetEase(Ease.InOutBounce);
        }

        public static Sequence PlayShakeEffect(Transform transform, float dur)
        {
            // The base is a unit scale, not the current one, so the sequence goes to 1.1 and ends
            // at (1, 1, 1).
            var _scale = Vector3.one;
            var seq = DOTween.Sequence();
            return seq.Append(transform.DOScale(_scale * 1.1f, dur))
                .Append(transform.DOScale(_scale, dur))
                .SetLoops(1).SetEase(Ease.OutBack);
        }
        /// <summary>
        /// 左右转动效果（欢乐吧）
        /// </summary>
        public static Sequence PlayRotateEffect(Transform transform, float degree, float duration, int loop = -1)
        {
            // The start rotation is kept so each swing returns to it: add degree about Z, turn
            // back, add -degree, turn back. That is four steps of duration each.
            var quaternion = transform.localRotation;

            var seq = DOTween.Sequence();
            return seq.Append(transform.DOLocalRotate(new Vector3(0, 0, degree), duration, RotateMode.LocalAxisAdd))
                .Append(transform.DOLocalRotate(quaternion.eulerAngles, duration, RotateMode.Fast))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -degree), duration, RotateMode.LocalAxisAdd))
                .Append(transform.DOLocalRotate(quaternion.eulerAngles, duration, RotateMode.Fast))
                .SetLoops(loop);
        }

        /// <summary>
        /// 放大效果（瞬间出现）
        /// </summary>
        public static Sequence PlayLargenEffect(Transform transform, float duration)
        {
            // The transform must carry an Image, since its color is set directly to transparent
            // white.
            transform.localScale = Vector3.zero;

            var image = transform.GetComponent<Image>();
            image.color = new Color(1, 1, 1, 0);
            // This fade toward 0.3 alpha runs outside the sequence, alongside the growth to 1.3
            // scale. The sequence then fades the image to 0.
            image.DOFade(0.3f, duration);

            var seq = DOTween.Sequence();
            return seq.Append(transform.DOScale(Vector3.one * 1.3f, duration))
                .Append(image.DOFade(0, duration))
                .SetEase(Ease.Linear)
                .SetLoops(1);
        }

        /// <summary>
        /// 左右移动
        /// </summary>
        public static Sequence PlayMoveX(Transform transform, float endPos, float duration)
        {
            var seq = DOTween.Sequence();
            return seq.Append(transform.DOLocalMoveX(endPos, duration))
                .SetLoops(-1).SetEase(Ease.Linear);
        }

        public static Sequence PlayMoveY(Transform transform, float endPos, float duration)
        {
            // Stops every tween targeting this transform before the single move starts.
            transform.DOKill();

            var seq = DOTween.Sequence();
            return seq.Append(transform.DOLocalMoveY(endPos, duration))
                .SetLoops(1).SetEase(Ease.Linear);
        }

        /// <summary>
        /// 上下浮动
        /// </summary>
        public static Sequence PlayMoveUpDown(Transform transform, float range, float duration)
        {
            // Offsets come from the position at call time. With y = 0 and range = 10, the steps go
            // to 10, 0, -10, 0, so one cycle is 4 × duration.
            var defaulPos = transform.localPosition;
            var seq = DOTween.Sequence();
            return seq.Append(transform.DOLocalMoveY(defaulPos.y + range, duration))
                .Append(transform.DOLocalMoveY(defaulPos.y, duration))
                .Append(transform.DOLocalMoveY(defaulPos.y - range, duration))
                .Append(transform.DOLocalMoveY(defaulPos.y, duration))
                .SetLoops(-1).SetEase(Ease.Linear);
        }

        public static Sequence PlayPingPongMoveX(Transform transform, float range, float duration)
        {
            var defaultPos = transform.localPosition;
            var seq = DOTween.Sequence();
            return seq.Append(transform.DOLocalMoveX(defaultPos.x + range, duration))
                .Append(transform.DOLocalMoveX(defaultPos.x, duration))
                .Append(transform.DOLocalMoveX(defaultPos.x - range, duration))
                .Append(transform.DOLocalMoveX(defaultPos.x, duration)).SetDelay(0.3f)
                .SetLoops(-1).SetEase(Ease.Linear);
        }

        public static Sequence PlayShine(Image image, float dur, float delay, float scale)
        {
            // Starts hidden at zero scale and zero alpha. A separate fade to full alpha runs while
            // the sequence grows the image to unit scale, then the sequence fades it out and
            // repeats.
            image.gameObject.transform.localScale = Vector3.zero;
            image.color = new Color(1, 1, 1, 0);
            image.DOFade(1, dur);
            var seq = DOTween.Sequence();
            return seq.Append(image.gameObject.transform.DOScale(Vector3.one, dur))
                .Append(image.DOFade(0, dur))
                .SetLoops(-1).SetDelay(delay).SetEase(Ease.InOutQuad);
        }
    }
}
