/*
 * Owns the player's ball and the cannon it is launched from. Level lifecycle calls and events
 * registered in the constructor drive it. OnLevelInit creates both far off screen, OnLevelStart
 * moves the cannon to the level's start point, seats the ball on it and sets up the camera, and
 * OnLevelOver and OnLevelClean lock control again. Ball prefabs are swapped when the saved ball id
 * changes or a reward level starts or completes; m_LastBallId records which id the current ball
 * was built for.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BallCtrller : LevelComponent
    {
        private BallBase m_Ball;
        private CannonBase m_Cannon;
        /// <summary>
        /// -1 means no ball is loaded, so the next LoadBall always builds one; CleanBall puts it
        /// back to -1.
        /// </summary>
        int m_LastBallId = -1;

        public BallBase ball {
            get{ return m_Ball; }
        }


        public BallCtrller()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnBallChange, LoadBall);
            TSingleton<EventSystem>.S.Register(EventID.OnRewardLevelComplete, ResetBallSkin);
            TSingleton<EventSystem>.S.Register(EventID.ResetBall, ResetBall);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.LoadRewardLevelBall, (key, args) =>
            {
                LoadRewardLevelBall();
            });
        }

        #region LevelComponent Interface

        public override void OnLevelInit()
        {
            base.OnLevelInit();
            LoadCannon();
            // No event arguments leaves show false in LoadBall, so the first ball is parked at
            // (5000, 5000, 5000) until OnLevelStart seats it.
            LoadBall(0);
        }

        public override void OnLevelStart()
        {
            base.OnLevelStart();

            if (m_Ball != null)
            {
                m_Ball.CtrlLock = false;
                // The cannon goes to the recorder's ballInitPos flattened to y = 0, or to the
                // world origin when no recorder is registered.
                m_Cannon.transform.position = TSingleton<LevelMgr>.S.levelRecorder == null ?
                    Vector3.zero : new Vector3(TSingleton<LevelMgr>.S.levelRecorder.ballInitPos.x, 0, TSingleton<LevelMgr>.S.levelRecorder.ballInitPos.z);
                m_Ball.transform.parent = m_Cannon.transform;
                // The ball sits 0.8 above the cannon and one unit along its forward axis; a cannon
                // at (2, 0, 3) facing +z puts it at (2, 0.8, 4). Parenting it first makes it
                // follow later cannon moves.
                m_Ball.transform.position = m_Cannon.transform.position + Vector3.up * 0.8f + m_Cannon.transform.forward.normalized;
                // In Reward mode limitY keeps the value the prefab set; other modes take it from
                // the level's canBallFly flag.
                if (TSingleton<LevelMgr>.S.levelMode != LevelMode.Reward)
                {
                    m_Ball.limitY = !TSingleton<LevelMgr>.S.levelRecorder.canBallFly;
                }
                m_Ball.InitBallInfo(m_Cannon);
                m_Ball.ShowLife(true, false);
            }

            // Reward levels keep the camera following the ball; other modes clear the target and
            // reset a fixed camera.
            if (TSingleton<LevelMgr>.S.levelMode == LevelMode.Reward)
            {
                TMonoSingleton<GameCamMgr>.S.SetTargeter(m_Ball.transform);
                TMonoSingleton<GameCamMgr>.S.SetFollowState(true);
            }
            else
            {
                TMonoSingleton<GameCamMgr>.S.SetTargeter(null);
                TMonoSingleton<GameCamMgr>.S.SetFollowState(false);
                TMonoSingleton<GameCamMgr>.S.ResetCam();
            }
        }

        public override void OnLevelOver()
        {
            base.OnLevelOver();

            m_Ball.CtrlLock = true;
        }

        public override void OnLevelClean()
        {
            base.OnLevelClean();

            m_Ball.CtrlLock = true;
            // Leaving drops a reset that an ended shot still has pending, so it costs no life.
            m_Ball.StopAllCoroutines();
            // The ball is moved far away rather than destroyed, so the next OnLevelStart can reuse
            // it.
            m_Ball.transform.position = Vector3.one * 5000;
            m_Ball.ShowLife(false, true);
        }

        #endregion

		/// <summary>
		/// Builds the reward-level ball whatever skin is saved and places it at once through
		/// OnLevelStart. Recording the current ball id means a later OnBallChange with the same id
		/// does not rebuild it.
		/// </summary>
		public void LoadRewardLevelBall()
		{
			CleanBall();

			GameObject objBall = GameObject.Instantiate(TMonoSingleton<GameplayMgr>.S.MainLoader.LoadSync("p_CannonBall_New"),
				TMonoSingleton<GameplayMgr>.S.trsRootEntity);
			m_Ball = objBall.GetComponent<BallBase>();
			m_Ball.transform.localScale = Vector3.one * 0.7f;
			m_LastBallId = DataClassHandler<GameData>.data.ballData.ballId;
			this.OnLevelStart ();
		}

		/// <summary>
		/// On reward-level completion, swaps back to the saved skin and parks it off screen until
		/// the next level start.
		/// </summary>
		private void ResetBallSkin(int key, params object[] args)
		{
			CleanBall();

			TDBall ballInfo = TDBallTable.GetData(DataClassHandler<GameData>.data.ballData.ballId);

            // Falls back to the base ball, with the default boom effect, when the skin id has no
            // table row.
            GameObject objBall = GameObject.Instantiate(TMonoSingleton<GameplayMgr>.S.MainLoader.LoadSync(ballInfo == null?
                "p_BaseBall": ballInfo.skin),
                TMonoSingleton<GameplayMgr>.S.trsRootEntity);
            m_Ball = objBall.GetComponent<BallBase>();
            m_Ball.transform.position = Vector3.one * 5000;
            m_Ball.transform.localScale = Vector3.one * 0.7f;
            m_LastBallId = DataClassHandler<GameData>.data.ballData.ballId;
            m_Ball.boomName = ballInfo == null ? null : ballInfo.effect;
		}

        /// <summary>
        /// Rebuilds the ball only when the saved ball id differs from the one the current ball was
        /// built for, so repeated OnBallChange events with the same id do nothing. A first argument
        /// of true keeps the old ball's position and reseats the new ball through OnLevelStart;
        /// without it the new ball is parked off screen.
        /// </summary>
        private void LoadBall(int key, params object[] param)
        {
			bool show = false;
			// Read before CleanBall destroys the old ball, because its position is needed when
			// show is true.
			Vector3 pos = Vector3.zero;
			if (m_Ball != null) {
				pos = m_Ball.transform.position;
			}

			if (param != null && param.Length > 0) {
				show = (bool)param [0];
			}

			// Clean, load annd reset position.
            if (m_LastBallId != DataClassHandler<GameData>.data.ballData.ballId)
            {
                CleanBall();

                TDBall ballInfo = TDBallTable.GetData(DataClassHandler<GameData>.data.ballData.ballId);

				string skin = ballInfo == null ? "p_BaseBall" : ballInfo.skin;
                // Reward mode replaces the table skin with the reward ball prefab; every other
                // mode keeps it.
                switch (TSingleton<LevelMgr>.S.levelMode)
                {
					case LevelMode.Classic:
						break;
				case LevelMode.Reward:
					skin = "p_CannonBall_New";
						break;
                    default:
                        break;
                }

                GameObject objBall = GameObject.Instantiate(TMonoSingleton<GameplayMgr>.S.MainLoader.LoadSync(skin),
                    TMonoSingleton<GameplayMgr>.S.trsRootEntity);
                m_Ball = objBall.GetComponent<BallBase>();
                m_Ball.transform.position = show? pos: Vector3.one * 5000;
                m_Ball.transform.localScale = Vector3.one * 0.7f;
                m_LastBallId = DataClassHandler<GameData>.data.ballData.ballId;
                m_Ball.boomName = ballInfo == null ? null : ballInfo.effect;

				if (show) {
					OnLevelStart ();
				}
			}
        }

        /// <summary>
        /// The cannon is parked far off screen at 0.3 scale until OnLevelStart moves it.
        /// </summary>
        private void LoadCannon()
        {
            CleanBall();

            GameObject objCannon = GameObject.Instantiate(
               TMonoSingleton<GameplayMgr>.S.MainLoader.LoadSync("p_cannonMobile"),
                TMonoSingleton<GameplayMgr>.S.trsRootEntity);
            m_Cannon = objCannon.GetComponent<CannonBase>();

            m_Cannon.transform.position = Vector3.one * 5000;
            m_Cannon.transform.localScale = Vector3.one * 0.3f;
        }

        /// <summary>
        /// Destroys the current ball, if any, and clears m_LastBallId so the next LoadBall
        /// rebuilds.
        /// </summary>
        void CleanBall()
        {
            if (m_Ball != null)
            {
                GameObject.Destroy(m_Ball.gameObject);
                m_LastBallId = -1;
                m_Ball = null;
            }
        }

        void CleanCannon()
        {
            if (m_Cannon != null)
            {
                GameObject.Destroy(m_Cannon.gameObject);
                m_Cannon = null;
            }
        }


		/// <summary>
		/// Acts only when a ball exists; Reset(false) is followed by switching the temporary line
		/// on.
		/// </summary>
		void ResetBall(int key, params object[] para){
			if (m_Ball != null) {
				m_Ball.Reset (false);
                TMonoSingleton<EffectControl>.S.SwitchTmpLine(true);
            }

		}


    }
}
