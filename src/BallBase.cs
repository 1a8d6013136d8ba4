/*
 * A slingshot ball driven by EasyTouch gestures. A touch start moves it from Idle to Aiming, and
 * each drag turns the offset from that start into an impulse and a guide line. A release either
 * fires it through the cannon into Running or cancels the aim back to Idle. Update watches a
 * running shot and, once it ends, schedules a Reset that costs a life. InitBallInfo must run
 * before any touch or Reset, because it binds the cannon, records the start position and gets the
 * Rigidbody. While CtrlLock is set no aim can start, the R key and shot timing are skipped, the
 * body stays kinematic and the Y limits are off.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Ixberex;
using System;

namespace SydaTia.Game
{
    public class BallBase : MonoBehaviour
    {
        /// <summary>
        /// When set on an unlocked ball, FixedUpdate strips upward velocity and LateUpdate caps the
        /// height at 0.8, which holds the ball down.
        /// </summary>
        [SerializeField]
        protected bool m_LimitY = true;
        #region Internal
        public enum BallStateEnum
        {
            Idle,
            Aiming,
            Running,
        }

        /// <summary>
        /// Goes Idle to Aiming on touch start, Aiming to Running on a shot release, and back to
        /// Idle on cancel or Reset; BallBase mirrors each change it makes to LevelMgr.
        /// </summary>
        protected BallStateEnum m_State;

        protected CannonBase m_Cannon;
        protected Rigidbody m_RigidBody;
        /// <summary>
        /// Local position captured in InitBallInfo; Reset puts the ball back here.
        /// </summary>
        protected Vector3 m_InitPos;

        [SerializeField]
        protected GameObject m_ObjModel;
        [SerializeField]
        protected TrailRenderer m_Trail;
        #endregion

        #region Propoties
        public BallStateEnum currentState { get { return m_State; } }
        public bool limitY { set { m_LimitY = value; } }

        #endregion

        /// <summary>
        /// 记录当前的瞬时冲击力
        /// </summary>
        private Vector3 m_Impulse;
        /// <summary>
        /// 触摸开始时的像素坐标
        /// </summary>
        private Vector3 m_TouchPoint;

        /// <summary>
        /// 射击的标记
        /// </summary>
        protected bool m_IsShot;
        /// <summary>
        /// 运行的时间
        /// </summary>
        protected float m_RunTime;
        private string m_BoomEffectName;

        /// <summary>
        /// Starts true, so the ball takes no touches until CtrlLock is cleared.
        /// </summary>
        private bool m_Lock = true;

        /// <summary>
        /// Pixel distance of the current drag from the touch start. It is zeroed on release and
        /// read by the LongLevelBall guide line.
        /// </summary>
        protected float m_Power;
        public string boomName
        {
            get
            {
                return m_BoomEffectName;
            }
            set
            {
                m_BoomEffectName = value;
            }
        }

        /// <summary>
        /// Setting it also sets the body's kinematic flag to the same value, so locking freezes the
        /// body and unlocking hands it to the physics simulation.
        /// </summary>
        public bool CtrlLock
        {
            get
            {
                return m_Lock;
            }
            set
            {
                m_Lock = value;

                StaticBody = value;
            }
        }

        /// <summary>
        /// Does nothing before InitBallInfo or after OnDisable, because no body is held then.
        /// </summary>
        public bool StaticBody
        {
            set
            {
                if (m_RigidBody != null)
                    m_RigidBody.isKinematic = value;
            }
        }

        /// <summary>
        /// Binds the cannon, records the start position, gets the Rigidbody through
        /// AddMissingComponent, then resets without costing a life.
        /// </summary>
        public void InitBallInfo(CannonBase cannon)
        {
            m_Cannon = cannon;
            m_InitPos = transform.localPosition;
            m_RigidBody = gameObject.AddMissingComponent<Rigidbody>();
            Reset(false);
        }

        /// <summary>
        /// Shows the life display at this transform with LevelMgr's current ballHealth, or hides it
        /// and passes instant through; it does nothing while no WorldUIPanel exists.
        /// </summary>
        public virtual void ShowLife(bool state = true, bool instant = false)
        {
            if (WorldUIPanel.S != null)
            {
                if (state)
                {
                    WorldUIPanel.S.SetBallLife(transform, TSingleton<LevelMgr>.S.ballHealth);
                }
                else
                {
                    WorldUIPanel.S.HideBallLife(instant);
                }
            }
        }

        #region System
        private void OnEnable()
        {
            EasyTouch.On_TouchStart += OnTouchStart;
            EasyTouch.On_TouchDown += OnTouchDown;
            EasyTouch.On_TouchUp += OnTouchUp;
        }

        private void OnDisable()
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
            EasyTouch.On_TouchDown -= OnTouchDown;
            EasyTouch.On_TouchUp -= OnTouchUp;

            // Dropping the body reference makes StaticBody and the FixedUpdate clamp do nothing
            // until InitBallInfo runs again.
            m_RigidBody = null;
        }

        /// <summary>
        /// True while UIMgr has the highlight mask panel open; OnTouchStart then refuses to begin
        /// aiming.
        /// </summary>
        bool GuideHack()
        {
            return UIMgr.S.FindPanel<EngineUI>(EngineUI.HighlightMaskPanel) != null;
        }

        /// <summary>
        /// 开始触摸
        /// </summary>
        private void OnTouchStart(Gesture ges)
        {
            // Aiming starts only with life left, a touch not over any GUI or UI element, the ball
            // unlocked and Idle, and no highlight mask open.
            if (TSingleton<LevelMgr>.S.ballHealth <= 0 || ges.isOverGui || ges.IsOverUIElement() || m_Lock || m_State != BallStateEnum.Idle || GuideHack())
                return;

            m_State = BallStateEnum.Aiming;
            TSingleton<LevelMgr>.S.SetBallState(m_State);
            // Anchors the drag: every later impulse is measured from this pixel position.
            m_TouchPoint = ges.position;

            ShowLife(false, false);

            WorldUIPanel.S.SetCtrlCircle(ges.position);
        }

        /// <summary>
        /// 触摸拖动
        /// </summary>
        private void OnTouchDown(Gesture ges)
        {
            // Camera following is turned off on every drag frame, even when not aiming, and
            // OnTouchUp restores it.
            TMonoSingleton<GameCamMgr>.S.SetFollowState(false);
            if (m_State == BallStateEnum.Aiming)
            {
                UpdateImpulse(ges.position);
                UpdateLinePoint();
            }
        }
        /// <summary>
        /// 结束触摸
        /// </summary>
        private void OnTouchUp(Gesture ges)
        {
            TMonoSingleton<GameCamMgr>.S.SetFollowState(true);
            m_Power = 0;
            if (!m_Lock && WorldUIPanel.S != null)
            {
                // HideCtrlCircle decides whether the release counts as a shot; otherwise the aim
                // is cancelled back to Idle, while a shot already running goes on.
                if (WorldUIPanel.S.HideCtrlCircle(ges.position))
                {
                    if (m_State == BallStateEnum.Aiming)
                    {
                        // The body is made dynamic before AddForce, because an impulse on a
                        // kinematic body has no effect.
                        m_RigidBody.isKinematic = false;
                        m_Cannon.Fire();
                        m_ObjModel.SetActive(true);
                        m_Trail.gameObject.SetActive(true);
                        m_IsShot = true;
                        m_RunTime = 0;
                        m_State = BallStateEnum.Running;
                        // The impulse is applied once, from the value the last drag frame left in
                        // m_Impulse; a release with no drag frame uses whatever m_Impulse last
                        // held.
                        m_RigidBody.AddForce(m_Impulse, ForceMode.Impulse);
                        UpdateTmpLinePoint();

                        TMonoSingleton<EffectControl>.S.SwitchGuideLine(false);
                    }
                }
                else if (m_State != BallStateEnum.Running)
                {
                    m_State = BallStateEnum.Idle;
                    ShowLife(true, false);
                }

                TSingleton<LevelMgr>.S.SetBallState(m_State);

                TMonoSingleton<EffectControl>.S.SwitchDirectionLine(false);
            }
        }

        private void Update()
        {
            // The R key forces a reset without losing a life; a locked ball takes no input.
            if (Input.GetKeyDown(KeyCode.R) && !m_Lock)
            {
                Reset();
            }

            // A locked ball's shot does not run out: the level is over or left, and the next
            // start resets the ball.
            if (m_IsShot && !m_Lock)
            {
                m_RunTime += Time.deltaTime;

                // Checks begin after 0.5 s of flight. The shot ends when a dynamic body slows to
                // 0.01 or less or lies more than 150 units from the world origin, or in any case
                // after 3 s.
                if (m_RunTime > 0.5f)
                {
                    if ((!m_RigidBody.isKinematic && (m_RigidBody.velocity.magnitude <= 0.01f || Vector3.Distance(transform.position, Vector3.zero) > 150f)) || m_RunTime > 3)
                    {
                        // Cleared before scheduling so the end is handled once; the life-costing
                        // Reset follows through CallWithDelay after 0.5.
                        m_IsShot = false;

                        this.CallWithDelay(() => { Reset(true); }, 0.5f);
                    }
                }

            }

        }

        private void FixedUpdate()
        {
            if (m_LimitY && !m_Lock && m_RigidBody != null)
            {
                var pVelo = m_RigidBody.velocity;
                // Vertical velocity can only be zero or downward: y 2.5 becomes 0, while y -1
                // stays -1.
                pVelo.y = Mathf.Min(0, pVelo.y);
                m_RigidBody.velocity = pVelo;
            }

            OnFixedUpdate();
        }

        /// <summary>
        /// Hook for subclasses, run every physics step after the velocity clamp.
        /// </summary>
        protected virtual void OnFixedUpdate()
        {

        }

        private void LateUpdate()
        {
            if (m_LimitY && !m_Lock)
            {
                var pPos = transform.position;
                // A ball at y 1.2 is set to 0.8; lower positions are left alone.
                pPos.y = Mathf.Min(pPos.y, 0.8f);
                transform.position = pPos;
            }
        }

        #endregion

        /// <summary>
        /// The drag is taken from the current point back to the touch start, so pulling back aims
        /// forward. Each axis is scaled so that 15% of the screen gives full strength, the length
        /// is capped at 1, and the result is multiplied by SLING_POWER_RATIO and moved from screen
        /// (x, y) onto world (x, z). Example on a 1000x2000 screen: touch at (500, 1000) and finger
        /// at (425, 400) give (75, 600), which scales to (0.5, 2.0) and normalizes to about (0.24,
        /// 0.97).
        /// </summary>
        private void UpdateImpulse(Vector3 pos)
        {
            var dir = m_TouchPoint - pos;
            dir.x /= Screen.width * 0.15f;
            dir.y /= Screen.height * 0.15f;
            dir.z = 0;
            if (dir.magnitude > 1)
            {
                dir.Normalize();
            }

            dir *= Define.SLING_POWER_RATIO;

            m_Impulse = new Vector3(dir.x, 0, dir.y);

            // The cannon turns only once the impulse length exceeds 1, so tiny drags leave its
            // heading unchanged.
            if (m_Impulse.sqrMagnitude > 1 && m_Cannon != null)
            {
                m_Cannon.transform.LookAtXZ(m_Impulse);
            }

            m_Power = Vector3.Distance(pos, m_TouchPoint);
        }

        /// <summary>
        /// 更新线段
        /// </summary>
        protected virtual void UpdateLinePoint()
        {
            // Dividing the ratio back out gives the capped direction of length at most 1. The line
            // runs from the ball to up to 6 units along it, with each end shifted 0.1 along world
            // forward in opposite senses.
            var dir = m_Impulse / Define.SLING_POWER_RATIO;
            TMonoSingleton<EffectControl>.S.SetLinePoint(this.transform.position + Vector3.forward * 0.1f, this.transform.position + dir * 6f - Vector3.forward * 0.1f);
        }

        void UpdateTmpLinePoint()
        {
            TMonoSingleton<EffectControl>.S.SetTmpLinePoint();
        }

        /// <summary>
        /// With die set, this plays the blast sound and effect at ground height, records the effect
        /// with LevelMgr, shakes the camera and takes one life. In every case the ball returns
        /// hidden and kinematic to its start, Idle and at rest, with the life display shown and the
        /// guide line set from IsShowTips.
        /// </summary>
        public virtual void Reset(bool die = false)
        {
            if (die)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Bang");
                TSingleton<LevelMgr>.S.RecordPlayingEff(
                    TMonoSingleton<EffectControl>.S.PlayBingoEffect(
                        new Vector3(transform.position.x, 0, transform.position.z), m_BoomEffectName));
                TMonoSingleton<GameCamMgr>.S.ShakeExtraOnce(0.3f, 5);
                TSingleton<LevelMgr>.S.MinusBallHealth();
            }

            m_RigidBody.isKinematic = true;
            m_ObjModel.SetActive(false);
            m_Trail.gameObject.SetActive(false);
            m_IsShot = false;
            m_RunTime = 0;
            m_State = BallStateEnum.Idle;
            TSingleton<LevelMgr>.S.SetBallState(m_State);
            transform.localPosition = m_InitPos;
            transform.localEulerAngles = Vector3.zero;
            m_RigidBody.velocity = Vector3.zero;
            m_RigidBody.angularVelocity = Vector3.zero;

            ShowLife(true, false);

            TMonoSingleton<EffectControl>.S.SwitchGuideLine(TSingleton<LevelMgr>.S.IsShowTips);
        }
    }
}
