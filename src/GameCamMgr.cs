using System.Collections;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The game camera: a fixed view over the level, or following its target on XZ, plus short
    /// shakes.
    /// </summary>
    public class GameCamMgr : TMonoSingleton<GameCamMgr>
    {
        private static readonly Vector3 VIEW_POS = new Vector3(0, 20f, -12f);
        private static readonly Vector3 VIEW_ANGLE = new Vector3(60f, 0, 0);

        private Transform m_Targeter;
        private bool m_IsFollow;
        private Vector3 m_BasePos;
        private Vector3 m_ShakeOffset;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            ResetCam();
        }

        public void SetTargeter(Transform target)
        {
            m_Targeter = target;
        }

        public void SetFollowState(bool follow)
        {
            m_IsFollow = follow;
        }

        public void ResetCam()
        {
            m_BasePos = VIEW_POS;
            m_ShakeOffset = Vector3.zero;
            transform.position = m_BasePos;
            transform.localEulerAngles = VIEW_ANGLE;
        }

        /// <summary>
        /// One shake of duration seconds, strength in tenths of a unit, after delay seconds.
        /// </summary>
        public void ShakeExtraOnce(float duration, float strength, float delay = 0)
        {
            StartCoroutine(Shake(duration, strength, delay));
        }

        private IEnumerator Shake(float duration, float strength, float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            float time = 0;
            while (time < duration)
            {
                time += Time.deltaTime;
                // Decays to nothing by the end; alternates sides every frame.
                float amount = strength * 0.1f * (1 - time / duration);
                float side = Time.frameCount % 2 == 0 ? 1 : -1;
                m_ShakeOffset = new Vector3(side * amount, 0, -side * amount * 0.5f);
                yield return null;
            }
            m_ShakeOffset = Vector3.zero;
        }

        private void LateUpdate()
        {
            if (m_IsFollow && m_Targeter != null)
            {
                m_BasePos = new Vector3(m_Targeter.position.x + VIEW_POS.x, VIEW_POS.y, m_Targeter.position.z + VIEW_POS.z);
            }
            transform.position = m_BasePos + m_ShakeOffset;
        }
    }
}
