using System;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Game setup, started once by ApplicationMgr: panels, tables, save, daily bookkeeping, level
    /// init and the first screens.
    /// </summary>
    public class GameMgr : TMonoSingleton<GameMgr>
    {
        private bool m_IsInited;
        private PlayerInfoMgr m_PlayerInfoMgr;

        public void InitGameMgr()
        {
            if (m_IsInited)
            {
                return;
            }
            m_IsInited = true;

            UIMgr.S.RegisterPanel(UIID.NetWaitingPanel, "WaittingPanel");

            LoadTables();

            // The save is loaded after the tables, because a new save fills itself from them.
            m_PlayerInfoMgr = new PlayerInfoMgr();

            CheckNewDay();

            WheelMgr.S.InitWheelIds();

            gameObject.AddComponent<CommonResModule>();

            GameplayMgr.S.InitGameplay();

            UIMgr.S.OpenPanel(UIID.WorldUIPanel);
            UIMgr.S.OpenPanel(UIID.MainPanel);
        }

        private void LoadTables()
        {
            TDConstTable.metaData.Load();
            TDPurchaseTable.metaData.Load();
            TDAsdtTable.metaData.Load();
            TDBallTable.metaData.Load();
            TDCardsTable.metaData.Load();
            TDChapterTable.metaData.Load();
            TDFlipGameTable.metaData.Load();
            TDGiftsLevelTable.metaData.Load();
            TDGradeLvlsTable.metaData.Load();
            TDLevelTable.metaData.Load();
            TDSceneGroundTable.metaData.Load();
            TDWheelTable.metaData.Load();

            TDBallTable.InitHiddens();
            TDGradeLvlsTable.InitChapterLvls();
            // Needs the grade table parsed first.
            TDLevelTable.InitDicGradeLevel();
        }

        /// <summary>
        /// A start on a later calendar day than the last one counts a played day and clears the
        /// daily counters; the wheel refills its daily chances on its own day check.
        /// </summary>
        private void CheckNewDay()
        {
            GameData data = DataClassHandler<GameData>.data;

            long lastPlay;
            long.TryParse(data.lastPlayTimeString, out lastPlay);
            DateTime lastDay = DateTimeOffset.FromUnixTimeSeconds(lastPlay).LocalDateTime.Date;

            if (lastPlay <= 0 || DateTime.Now.Date > lastDay)
            {
                data.AddPlayedDay();
                data.recordData.ResetDailyData();
            }
            data.SetLastPlayTime(GameExtensions.GetTimeStamp());

            data.wheelData.CheckWheelChance();
        }
    }
}
