using System;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public static class IxberexExtensions
    {
        private const float SCROLL_STEP = 1.0f / 30;

        /// <summary>
        /// The T component of go, added first if missing.
        /// </summary>
        public static T AddMissingComponent<T>(this GameObject go) where T : Component
        {
            T com = go.GetComponent<T>();
            if (com == null)
            {
                com = go.AddComponent<T>();
            }
            return com;
        }

        /// <summary>
        /// Turns t about the world y axis to face the direction dir (its y is ignored).
        /// </summary>
        public static void LookAtXZ(this Transform t, Vector3 dir)
        {
            if (dir.x == 0 && dir.z == 0)
            {
                return;
            }
            float yaw = (float)(Math.Atan2(dir.x, dir.z) * 180.0 / Math.PI);
            t.rotation = Quaternion.Euler(0, yaw, 0);
        }

        public static void SetY(this Transform t, float y)
        {
            Vector3 pos = t.position;
            pos.y = y;
            t.position = pos;
        }

        /// <summary>
        /// Moves the vertical scroll position to value over duration seconds (at once when
        /// duration is not positive).
        /// </summary>
        public static void DoScrollVertical(this ScrollRect sr, float value, float duration)
        {
            if (duration <= 0)
            {
                sr.verticalNormalizedPosition = value;
                return;
            }

            float from = sr.verticalNormalizedPosition;
            int steps = Math.Max(1, (int)Math.Ceiling(duration / SCROLL_STEP));
            int timerId = -1;
            timerId = Timer.S.Post2Really(tick =>
            {
                if (sr == null)
                {
                    Timer.S.Cancel(timerId);
                    return;
                }
                float k = Math.Min(1f, (float)tick / steps);
                sr.verticalNormalizedPosition = from + (value - from) * k;
            }, duration / steps, steps);
        }
    }
}
