/*
 * Keeps one ground prefab instantiated. It picks a random row from TDSceneGroundTable on init, on
 * each level pass and on reward-level completion, and replaces the object only when the chosen
 * prefab name changes. The reward scene event swaps in a fixed long ground. Ground is created
 * inactive, shown by OnLevelStart or OnLevelPass and hidden by OnLevelClean.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GroundCtrller : LevelComponent
    {
        private GameObject m_ObjGround;
        string m_LastGroundName;

        public GroundCtrller()
        {
			TSingleton<EventSystem>.S.Register<EventID> (EventID.LoadRewardLevelScene, (key, args)=> {
				LoadRewardScene ();
			});

        }

        #region LevelComponent Interface

        public override void OnLevelInit()
        {
            base.OnLevelInit();

            if (m_Loader == null)
            {
                // Allocated once and kept across inits.
                m_Loader = ResLoader.Allocate("Ground");
            }

            TSingleton<EventSystem>.S.Register(EventID.OnRewardLevelComplete, (key, e) =>
            {
                LoadGround();
            });

            LoadGround();
        }

        public override void OnLevelStart()
        {
            base.OnLevelStart();

            m_ObjGround.SetActive(true);
        }

		public void LoadRewardScene()
		{
			CleanLevel();

			GameObject prefab = m_Loader.LoadSync("p_scene_Long");
			m_ObjGround = GameObject.Instantiate(prefab, TMonoSingleton<GameplayMgr>.S.trsRootEntity);
			// An empty name differs from any non-empty table prefab name, so the next LoadGround
			// replaces this ground.
			m_LastGroundName = string.Empty;

            m_ObjGround.SetActive(false);
        }

        void LoadGround()
        {
			int index = RandomHelper.Range (0, TDSceneGroundTable.dataList.Count);
			TDSceneGround groundInfo = TDSceneGroundTable.dataList[index];

			if (groundInfo == null)
            {
				Log.e("TDGround null");
                return;
            }

			string name = groundInfo.prefabName;
			// The same name as last time keeps the existing object and its transform without
			// reloading.
			if (name != m_LastGroundName) {
				
				CleanLevel ();

				GameObject prefab = m_Loader.LoadSync (name);
				m_ObjGround = GameObject.Instantiate (prefab, TMonoSingleton<GameplayMgr>.S.trsRootEntity);
                m_ObjGround.transform.position = groundInfo.groundPos;
                m_ObjGround.transform.localEulerAngles = groundInfo.groundAngle;

                // groundInfo.scale is uniform; 2 gives (2, 2, 2).
                m_ObjGround.transform.localScale = Vector3.one * groundInfo.scale;
                m_LastGroundName = name;
                m_ObjGround.SetActive(false);
			}
        }

        public override void OnLevelClean()
        {
            base.OnLevelClean();

            m_ObjGround.SetActive(false);
        }

        void CleanLevel()
        {
            if (m_ObjGround != null)
            {
                GameObject.Destroy(m_ObjGround);
                // A null name makes the next LoadGround instantiate.
                m_LastGroundName = null;
                m_ObjGround = null;
            }
        }

        public override void OnLevelPass()
        {
            base.OnLevelPass();
            // Passing a level may swap the ground, which is then shown at once.
            LoadGround();
            m_ObjGround.SetActive(true);
        }
        #endregion
    }
}
