/*
 * Manages the level layout, its goal bucket and a prize box. OnLevelInit creates the bucket and
 * the box once, parked at -5000. OnLevelStart picks the layout prefab from TDLevelTable, or the
 * long reward layout in Reward mode, registers its LevelMonoRecorder with LevelMgr and moves the
 * goal to the recorded hole position. OnLevelClean destroys the layout. The OnBoxShow event shows
 * the box at the goal or hides it.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SceneCtrller : LevelComponent
    {
        private GameObject m_ObjTarget;
        private GameObject m_ObjBox;
        private GameObject m_ObjLevel;
        string m_LastLevelName;

        public SceneCtrller()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnBoxShow, UnlockBallSkin);
        }

        #region LevelComponent Interface
        public override void OnLevelInit()
        {
            base.OnLevelInit();

            if (m_Loader == null)
            {
                m_Loader = ResLoader.Allocate("Scene");
            }

            // The bucket and the box survive level cleans; only the layout in m_ObjLevel is
            // destroyed.
            if (m_ObjTarget == null)
            {
                GameObject prefab = TMonoSingleton<GameplayMgr>.S.MainLoader.LoadSync("p_BoomBucket");
                m_ObjTarget = GameObject.Instantiate(prefab, TMonoSingleton<GameplayMgr>.S.trsRootEntity);
                m_ObjTarget.transform.position = Vector3.one * -5000;
            }

            if (m_ObjBox == null)
			{
				GameObject prefab = TMonoSingleton<GameplayMgr>.S.MainLoader.LoadSync("p_BoxPrize");
                m_ObjBox = GameObject.Instantiate(prefab, TMonoSingleton<GameplayMgr>.S.trsRootEntity);
                m_ObjBox.transform.position = Vector3.one * -5000;
            }
        }

        public override void OnLevelStart()
        {
            base.OnLevelStart();

			string name = TDLevelTable.GetData(TSingleton<LevelMgr>.S.GetCurrentLevelIds()).prefabName;
			switch (TSingleton<LevelMgr>.S.levelMode)
			{
			case LevelMode.Classic:
				break;
			case LevelMode.Reward:
				name = "p_level_Long";
				break;
			default:
				break;
			}
			// The layout is reused only when the name matches and OnLevelClean has not run since,
			// because CleanLevel nulls m_LastLevelName: start A, clean, then start A again reloads
			// A.
			if (name != m_LastLevelName) {

				CleanLevel ();

				// Set before loading, so LevelMgr holds the name of the layout about to be built.
				TSingleton<LevelMgr>.S.LevelPrefabName = name;

				GameObject prefab = m_Loader.LoadSync(name);
				m_ObjLevel = GameObject.Instantiate (prefab, TMonoSingleton<GameplayMgr>.S.trsRootEntity);
				m_ObjLevel.transform.position = new Vector3 (0, -0.1f, 0);
                m_ObjLevel.transform.localEulerAngles = Vector3.zero;

                // Registration happens only when a layout is built, so a reused layout is not
                // registered again.
                TSingleton<LevelMgr>.S.RegisterLevelMono(m_ObjLevel.GetComponent<LevelMonoRecorder>());

                m_LastLevelName = name;
			}

			//更改关卡位置。
			m_ObjTarget.transform.position = TSingleton<LevelMgr>.S.levelRecorder.holeInitPos;
        }

        /// <summary>
        /// Expects a bool first argument. True shows the box at the goal with the next hidden ball
        /// id, false hides it, and no arguments does nothing.
        /// </summary>
        void UnlockBallSkin(int key, params object[] param)
        {
            if (param != null && param.Length > 0)
            {
                bool showOrhide = (bool)param[0];
                var comp = m_ObjBox.GetComponent<BoxPrizeChecker>();
                if (comp != null)
                {
                    if (showOrhide)
                    {
                        int unlockId = DataClassHandler<GameData>.data.ballData.GetHiddenBallToUnlock();
                        // A negative id means nothing to unlock; the box is then shown only when
                        // IsAfNonOrganic returns true, and it carries that negative id.
                        if (!GameExtensions.IsAfNonOrganic() && unlockId < 0)
                            return;

                        // ShowBox keeps the goal's x and z but lifts the box to y = 3.
                        comp.ShowBox(m_ObjTarget.transform.position, unlockId);
                    }
                    else
                    {
                        comp.HideBox();
                    }
                }
            }

        }

        public override void OnLevelClean()
        {
            base.OnLevelClean();

            CleanLevel();
        }

        void CleanLevel()
        {
            if (m_ObjLevel != null)
            {
                GameObject.Destroy(m_ObjLevel);
                m_LastLevelName = null;
                m_ObjLevel = null;
            }
        }

        public override void OnLevelPass()
        {
            base.OnLevelPass();
        }
        #endregion

    }
}
