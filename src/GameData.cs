/*
 * Root of the saved player state. Coins and gems live in BigInteger fields that are rebuilt from,
 * and written back to, the strings strCoins and strGems. InitWithEmptyData builds a fresh save.
 * OnDataLoadFinish repairs a loaded one by creating missing sub-objects, attaching the shared
 * PlayerInfoMgr dirty recorder to each, and letting BallData add balls for new table rows. The
 * other methods change cash, coins, gems, play days, last play time, purchase flags and the
 * reward-level gate, each one marking the data dirty.
 */
using System;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GameData : IDataClass
    {
        public double m_CashCount;

        private BigInteger m_GoldCount;
        private BigInteger m_GemCount;

        public string strCoins;    // 对应金币
        public string strGems;    // 对应砖石数量

        public string lastPlayTimeString; // 上次玩游戏的时间
        public string fistStartTimeString; // 首次启动游戏的时间
        public int playedDays;    // 玩过几天游戏

        public int playingLevel;   // 当前玩的关卡
        public int playingLevel_Sub;		// 当前关卡挂掉的坑
        public int unlockLevel;     // 解锁的游戏关卡
        public int unlockLevel_Sub;		// 当前关卡解锁的坑

        //无尽模式
        public bool infinityMaster;

        // 去广告
        public bool saled;

        // 皮肤
        public BallData ballData;

        //章节
        public LevelData levelData;

        //游戏数据记录
        public RecordData recordData;

        // 转盘
        public WheelData wheelData;

        // 冲关宝箱
        public GiftData giftData;

        // 宝箱奖励
        public GiftsLevelData giftsLevelData;

        // 宝箱显示
        public int boxShowCount;

        // 关卡奖励提示
        public bool isRewardLevelComplete;

        public GameData()
        {
            // Attaches the shared recorder so SetDataDirty on this object reaches the save.
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            // Only an empty string is reset to "0", so ResetData keeps the player's existing coins
            // and gems.
            if (string.IsNullOrEmpty(strCoins))
            {
                strCoins = "0";
            }

            if (string.IsNullOrEmpty(strGems))
            {
                strGems = "0";
            }

            playedDays = 0;
            lastPlayTimeString = "0";
            // Long date pattern in the invariant culture; GetPassDay tries the same culture first
            // when reading it back.
            fistStartTimeString = DateTime.Now.ToString("D", CultureInfo.InvariantCulture);

            m_CashCount = 0;
            m_GoldCount = new BigInteger(strCoins);
            m_GemCount = new BigInteger(strGems);

            playingLevel = 0;
            playingLevel_Sub = 0;
            unlockLevel = unlockLevel_Sub = 0;

            ballData = new BallData();
            ballData.InitBalls();

            levelData = new LevelData();
            levelData.InitLstChapters();
            // Chapter id 0 is the starting chapter. InitLstChapters must run first, because
            // UnLockChapter indexes the dictionary and a missing key throws.
            levelData.UnLockChapter(0);

            recordData = new RecordData();
            wheelData = new WheelData();

            giftData = new GiftData();
            giftsLevelData = new GiftsLevelData();
        }

        public override void OnDataLoadFinish()
        {
            // Sub-objects absent from the loaded save are created here. ballData and levelData are
            // used without a null check, so a loaded save is expected to contain them.
            if (wheelData == null)
            {
                wheelData = new WheelData();
            }

            if (string.IsNullOrEmpty(fistStartTimeString))
            {
                fistStartTimeString = DateTime.Now.ToString("D", CultureInfo.InvariantCulture);
            }

            if (recordData == null)
            {
                recordData = new RecordData();
            }

            if (giftData == null)
            {
                giftData = new GiftData();
            }

            if (giftsLevelData == null)
            {
                giftsLevelData = new GiftsLevelData();
            }

            // Each sub-object gets the shared recorder again after loading, before anything marks
            // it dirty.
            ballData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            levelData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            wheelData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            recordData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            giftData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            giftsLevelData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
            // Runs after the recorders are set, so balls added for new TDBallTable rows receive
            // ballData's recorder.
            ballData.InitBalls();
        }

        public void ResetData()
        {
            InitWithEmptyData();
        }

        public float GetCashs()
        {
            // Narrows the stored double to float.
            return (float)m_CashCount;
        }

        public BigInteger GetCoins()
        {
            if (m_GoldCount == null)
            {
                m_GoldCount = new BigInteger(strCoins);
            }
            return m_GoldCount;
        }

        public BigInteger GetGems()
        {
            if (m_GemCount == null)
            {
                m_GemCount = new BigInteger(strGems);
            }
            return m_GemCount;
        }

        // 增加福利券
        public void AddCashCount(float count)
        {
            // Vibrates the device on every call, including calls with negative amounts.
            Handheld.Vibrate();
            m_CashCount += count;
            // Clamped to 0 below and to 9.9 above 10: 9.5 + 1 = 10.5 becomes 9.9, while a total of
            // exactly 10 is kept.
            if (m_CashCount < 0)
            {
                m_CashCount = 0;
            } else if (m_CashCount > 10)
            {
                m_CashCount = 9.9;
            }

            //标示数据///////////////////////////////////////////////////////////////////////////
            SetDataDirty();
        }

        public void AddPlayedDay()
        {
            playedDays++;

            //标示数据///////////////////////////////////////////////////////////////////////////
            SetDataDirty();
        }

        // 增加金币
        public void AddGoldCount(BigInteger count)
        {
            // GetCoins rebuilds the field from the saved string after a load.
            m_GoldCount = GetCoins() + count;
            // The balance never goes negative: 5 coins plus -8 becomes 0. The string is updated so
            // the save holds the new value.
            if (m_GoldCount < 0)
            {
                m_GoldCount = 0;
            }
            strCoins = m_GoldCount.ToString();
            SetDataDirty();
        }

        // 增加砖石数量
        public void AddGemCount(BigInteger count)
        {
            // Same rule as AddGoldCount, applied to gems.
            m_GemCount = GetGems() + count;
            if (m_GemCount < 0)
            {
                m_GemCount = 0;
            }
            strGems = m_GemCount.ToString();
            SetDataDirty();
        }

        public void SetLastPlayTime(string time)
        {
            // Both strings are parsed as long, so a non-numeric value throws FormatException. The
            // stored time only moves forward, and the initial "0" accepts any positive time.
            if (long.Parse(time) > long.Parse(lastPlayTimeString))
            {
                lastPlayTimeString = time;
                SetDataDirty();
            }
        }

        public void SetUserInfinity()
        {
            infinityMaster = true;
            SetDataDirty();
        }

        public void SetUserSaled()
        {
            saled = true;
            SetDataDirty();
        }

        public int GetPassDay()
        {
            // The long date is written in the invariant culture; an older save holds it in the
            // culture of its time, which only the current culture may still read.
            DateTime firstStart;
            if (!DateTime.TryParse(fistStartTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out firstStart))
            {
                firstStart = DateTime.Parse(fistStartTimeString);
            }
            DateTime now = DateTime.Now;
            // Day-of-year difference plus the days of each year passed, leap days included.
            int days = now.DayOfYear - firstStart.DayOfYear;

            if (now.Year != firstStart.Year)
            {
                days += (new DateTime(now.Year, 1, 1) - new DateTime(firstStart.Year, 1, 1)).Days;
            }
            return days;
        }

        // 每5关后，奖励领取等一些播报出现
        public bool IsOpenRewardLevel()
        {
            // Opens once chapter 0 reaches grade 5, and stays closed after CompleteRewardLevel.
            return !isRewardLevelComplete && levelData.GetCurGrade(0) >= 5;
        }

        public void CompleteRewardLevel()
        {
            isRewardLevelComplete = true;
            SetDataDirty();
        }
    }
}
