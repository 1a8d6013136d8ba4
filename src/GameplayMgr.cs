using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs the level: owns the main prefab loader and the parent of spawned level objects, and
    /// ticks LevelMgr every frame.
    /// </summary>
    [TMonoSingleton("GamePlay/GameplayMgr")]
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        private ResLoader m_MainLoader;
        private Transform m_TrsRootEntity;
        private bool m_IsInited;
        private bool m_IsPlaying;

        public ResLoader MainLoader
        {
            get
            {
                if (m_MainLoader == null)
                {
                    m_MainLoader = ResLoader.Allocate("Main");
                }
                return m_MainLoader;
            }
        }

        public Transform trsRootEntity
        {
            get
            {
                if (m_TrsRootEntity == null)
                {
                    var root = new GameObject("RootEntity");
                    root.transform.SetParent(transform, false);
                    m_TrsRootEntity = root.transform;
                }
                return m_TrsRootEntity;
            }
        }

        /// <summary>
        /// True from the start of a level until GamingPanel's back sends OnBack.
        /// </summary>
        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            TSingleton<EventSystem>.S.Register(EventID.OnBack, OnBack);
        }

        /// <summary>
        /// Call once, after the tables and the save are loaded.
        /// </summary>
        public void InitGameplay()
        {
            if (m_IsInited)
            {
                return;
            }
            m_IsInited = true;
            TSingleton<LevelMgr>.S.Init();
        }

        public void StartClassic()
        {
            TSingleton<LevelMgr>.S.levelMode = LevelMode.Classic;
            TSingleton<LevelMgr>.S.StartLevel();
            m_IsPlaying = true;
            UIMgr.S.OpenPanel(UIID.GamingPanel);
        }

        /// <summary>
        /// The gift level: marked done at entry, so it is offered once.
        /// </summary>
        public void StartRewardLevel()
        {
            DataClassHandler<GameData>.data.CompleteRewardLevel();
            TSingleton<LevelMgr>.S.levelMode = LevelMode.Reward;
            TSingleton<EventSystem>.S.Send(EventID.LoadRewardLevelScene);
            TSingleton<LevelMgr>.S.StartLevel();
            TSingleton<EventSystem>.S.Send(EventID.LoadRewardLevelBall);
            m_IsPlaying = true;
            UIMgr.S.OpenPanel(UIID.GamingPanel);
        }

        private void OnBack(int key, params object[] param)
        {
            m_IsPlaying = false;
        }

        private void Update()
        {
            if (m_IsInited)
            {
                TSingleton<LevelMgr>.S.Tick(Time.deltaTime);
            }
        }
    }
}
