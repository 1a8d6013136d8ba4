/*
 * A ball for long levels that does not go back to a fixed spot. Instead its Reset moves the cannon
 * to where the last shot stopped, then places the ball at its local start for the next shot. The
 * first Reset sets LevelMgr's life to 6, and each later one supplies -1. A cannon position can
 * come from a gift box's OnGiftBoxInit event or from a pending revive point. Trigger and collision
 * callbacks record a scene exit, lift the height limit, and keep the last contact direction used
 * to step the cannon off obstacles.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class LongLevelBall : BallBase
    {
        private bool m_Inited = false;
        private Vector3 m_HitDir = Vector3.zero;
        private Vector3 m_LastPos;
        private bool m_IsOutScene;

        /// <summary>
        /// Shared by all instances; Vector3.zero means none is pending, and Reset consumes it once.
        /// </summary>
        public static Vector3 revivePoint;

        public void RecordRevivePoint(int key, params object[] args)
        {
            revivePoint = transform.position;
        }

        #region System

        private void Awake()
        {
            // Registered in Awake and removed in OnDestroy, so these events still reach a disabled
            // ball.
            TSingleton<EventSystem>.S.Register(EventID.OnGiftBoxInit, UpdatePos);
            TSingleton<EventSystem>.S.Register(EventID.OnReviveInGiftsLevel, this.RecordRevivePoint);
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnGiftBoxInit, UpdatePos);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnReviveInGiftsLevel, this.RecordRevivePoint);
        }

        private void UpdatePos(int key, params object[] param)
        {
            // Events without a payload are ignored; param[0] must be a Vector3 or the cast throws.
            if (param != null && param.Length > 0)
            {
                UpdatePos((Vector3)param[0]);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("OutSceneChecker"))
            {
                m_IsOutScene = true;
            }

            if (other.CompareTag("FlyingTrigger"))
            {
                // The clamps stay off until limitY is set again; this Reset does not restore them.
                m_LimitY = false;
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            // Direction from the ball to the first contact of the latest collision; Reset steps
            // back along it.
            m_HitDir = (collision.contacts[0].point - transform.position).normalized;
        }

        #endregion

        public override void Reset(bool die = false)
        {
            TMonoSingleton<GameCamMgr>.S.SetFollowState(false);
            m_RigidBody.isKinematic = true;
            m_ObjModel.SetActive(false);
            m_Trail.gameObject.SetActive(false);
            m_IsShot = false;
            m_RunTime = 0;
            m_State = BallStateEnum.Idle;
            transform.localEulerAngles = Vector3.zero;
            m_RigidBody.velocity = Vector3.zero;
            m_RigidBody.angularVelocity = Vector3.zero;

            Vector3 planePos;
            // After leaving the scene, the cannon goes back to the position recorded at the
            // previous Reset instead of where the ball ended.
            if (m_IsOutScene)
            {
                planePos = new Vector3(m_LastPos.x, 0, m_LastPos.z);
                TMonoSingleton<GameCamMgr>.S.SetFollowState(true);
            }
            else
            {
                planePos = new Vector3(transform.position.x, 0, transform.position.z);
            }

            // If any collider lies within 0.5 of the spot, the spot moves one unit against the
            // last hit direction and is flattened to y 0. For example, a hit straight along +z
            // moves it one unit back along z.
            if (Physics.CheckSphere(planePos, 0.5f))
            {
                planePos -= m_HitDir;
                planePos = new Vector3(planePos.x, 0, planePos.z);
            }

            m_Cannon.transform.position = planePos;
            transform.localPosition = m_InitPos;

            m_LastPos = transform.position;
            m_IsOutScene = false;

            // Only the first Reset sets the life totals; each later one supplies -1 health
            // instead.
            if (!m_Inited)
            {
                m_Cannon.transform.SetY(0);
                TSingleton<LevelMgr>.S.SetBallLife(6);
                WorldUIPanel.S.SetBallLife(transform, 5);
                m_Inited = true;
            }
            else
            {
                TSingleton<LevelMgr>.S.SupplyHealth(-1);
            }

            // A recorded revive point overrides the computed spot, and clearing it keeps later
            // resets from reusing it.
            if (revivePoint != Vector3.zero)
            {
                UpdatePos(revivePoint);
                revivePoint = Vector3.zero;
            }

            CheckReward();

            ShowLife(true, false);
        }

        public void UpdatePos(Vector3 pos)
        {
            m_Cannon.transform.position = new Vector3(pos.x, 0, pos.z);
            transform.localPosition = m_InitPos;

            m_LastPos = transform.position;
        }

        protected void CheckReward()
        {
            if (MessageCell.rewardInfos.Count > 0 && TMonoSingleton<GameplayMgr>.S.isPlaying)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.PopupPanel);
            }

            if (TSingleton<LevelMgr>.S.ballHealth <= 0 && TSingleton<LevelMgr>.S.levelMode == LevelMode.Reward && TMonoSingleton<GameplayMgr>.S.isPlaying)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MyTipsPanel);
            }
        }

        protected override void UpdateLinePoint()
        {
            // The line length follows drag distance: m_Power over SLING_POWER_RATIO, doubled, and
            // clamped to 0..1 by Lerp. It reaches full length once m_Power is half the ratio, and
            // it points along the ball's forward axis.
            var dir = transform.forward * Mathf.Lerp(0, 1, (m_Power / Define.SLING_POWER_RATIO * 2f));
            TMonoSingleton<EffectControl>.S.SetLinePoint(this.transform.position + Vector3.forward * 0.1f, this.transform.position + dir * 6f - Vector3.forward * 0.1f);
        }
    }
}
