/*
 * Debug overlay that draws two IMGUI buttons while isDebugMode is on. Each button steps a clamped
 * level id down or up, then restarts the level through LevelMgr.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class MyDebugTool : TMonoSingleton<MyDebugTool>
    {
        public bool isDebugMode = false;
        public int levelID
        {
            get
            {
                return m_LevelID;
            }
            set
            {
                // Clamped between the ids of the first and last TDLevelTable rows: with ids 1 to
                // 50, setting 0 gives 1. The table must not be empty. The serialized m_LevelID is
                // only clamped when it is set through this property.
                m_LevelID = Mathf.Clamp(value, TDLevelTable.dataList[0].id, TDLevelTable.dataList[TDLevelTable.count - 1].id);
            }
        }
        [SerializeField]
        private int m_LevelID = 0;

        void OnGUI()
        {
            if (!isDebugMode)
                return;

            if (ButtonClick("上一关"))
            {
                levelID--;
                RefreshLevel();
            }

            if (ButtonClick("下一关"))
            {
                levelID++;
                RefreshLevel();
            }

        }


        public void RefreshLevel()
        {
            TSingleton<FloatMessage>.S.ShowMsg(string.Format("第{0}关，预制体：{1}", levelID, TDLevelTable.GetData(levelID).prefabName));
            // The level is cleaned before it is started, so the old level is removed before the
            // new one loads.
            TSingleton<LevelMgr>.S.CleanLevel();
            TSingleton<LevelMgr>.S.StartLevel();
        }

        public bool ButtonClick(string buttonName)
        {
            return GUILayout.Button(buttonName);
        }
    }
}
