/*
 * Saved counters for scratch cards, wheel, catch and card-flip plays, plus a rank name and score;
 * ResetDailyData clears the daily counters.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 记录数据
    /// </summary>
    public class RecordData : DataDirtyHandler
    {
        public int scratchTotal;
        public int scratchToday;
        public int lastUnLockScratchSum;
        public int wheelToday;
        public int rankName;
        public int rankScore;
        public int catchToday;
        public int flipCardToday;

        /// <summary>
        /// Clears the per-day counts and the scratch baseline while keeping scratchTotal, then
        /// rolls new rank values.
        /// </summary>
        public void ResetDailyData()
        {
            // 新的一天，重启
            scratchToday = 0;
            wheelToday = 0;
            catchToday = 0;
            flipCardToday = 0;
            lastUnLockScratchSum = 0;

            rankName = RandomHelper.Range(0, 5);
            rankScore = RandomHelper.Range(0, 5);
            SetDataDirty();
        }

        public void AddScratchNum()
        {
            // The total and today's count move together, and both are updated before the event so
            // listeners see the new values.
            scratchTotal++;
            scratchToday++;
            SetDataDirty();
            //通知左上角显示刮刮卡充足时的金币数量
            TSingleton<EventSystem>.S.Send(EventID.OnScratchSumChange);
        }

        /// <summary>
        /// 刻度表刷新这次的解锁刮刮卡计数
        /// </summary>
        public void RefreshUnLockScratchSum()
        {
            // Records the current total as the baseline for the next unlock count.
            lastUnLockScratchSum = scratchTotal;
            SetDataDirty();
        }
    }
}
