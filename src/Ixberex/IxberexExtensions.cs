using System;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public static class IxberexExtensions
    {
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
        /// Sets the vertical scroll position to value at once (duration is not animated).
        /// </summary>
        public static void DoScrollVertical(this ScrollRect sr, float value, float duration)
        {
            sr.verticalNormalizedPosition = value;
        }
    }
}
