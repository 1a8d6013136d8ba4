/*
 * Saved lucky wheel state: lifetime spin and jackpot counters, remaining spin chances, a weight
 * value, the pass-day on which chances were last refreshed, and per-reward hit counts. Chance
 * changes mark the data dirty, and AddChance also broadcasts WheelChanceChanged. CheckWheelChance
 * compares GameData's pass-day count with passDay to top up chances once per day.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class WheelData : DataDirtyHandler
    {
        public int totalWheelCount;        // 多少次抽奖
        public int totalMaxCoinCount;	// 赢了多少次大金币
        public int totalMaxScoreCount;	// 赢了多少次超级积分

        public int chance = 3;				// 转盘剩余机会
        public int coins;				// 对应金币数(现在没用了，改为直接数量填写到Excel中)
        public int weight;				// 权重比例：加多少次就一定有大的

        /// <summary>
        /// Starts at -1 so the first check, on pass-day 0, already counts as a new day.
        /// </summary>
        public int passDay = -1;				// 保存日期
        public List<WheelWeightData> lstWheelWeightData;		// 获得次数保存list

        public WheelData()
        {
            totalWheelCount = 0;
            totalMaxCoinCount = 0;
            totalMaxScoreCount = 0;

            SetDataDirty();
        }

        public void AddTotalWheelCount()
        {
            totalWheelCount++;

            SetDataDirty();
        }

        public void AddTotalMaxCoinCount()
        {
            totalMaxCoinCount++;

            SetDataDirty();
        }

        public void AddTotalMaxScoreCount()
        {
            totalMaxScoreCount++;
            SetDataDirty();
        }

        /// <summary>
        /// 可以改变几格，-1则表示次数-1
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool AddChance(int count)
        {
            // A decrease that would go below zero is refused with false and no event. With chance
            // 1, count -2 fails, while count -1 leaves 0 and returns true.
            if (count < 0 && (chance + count) < 0)
            {
                return false;
            }
            chance += count;
            if (chance < 0)
            {
                chance = 0;
            }
            SetDataDirty();
            // Listeners receive the change amount, not the new total.
            TSingleton<EventSystem>.S.Send(EventID.WheelChanceChanged, count);
            return true;
        }

        /// <summary>
        /// 设置权重
        /// </summary>
        /// <param name="wei"></param>
        public void SetWeight(int wei)
        {
            weight = wei;
            SetDataDirty();
        }

        // 点击礼物后，三次
        public void AddGiftChance()
        {
            // Raises chance to at least Define.MIN_WHEEL_CHANCE and never lowers it, so chances
            // above the minimum are kept.
            if (chance < Define.MIN_WHEEL_CHANCE)
            {
                chance = Define.MIN_WHEEL_CHANCE;
                SetDataDirty();
            }
        }

        // 一天 三次转盘机会
        public void CheckWheelChance()
        {
            // Refreshes at most once per pass-day; passDay is stored before the top-up.
            if (DataClassHandler<GameData>.data.GetPassDay() > passDay)
            {
                passDay = DataClassHandler<GameData>.data.GetPassDay();
                SetDataDirty();
                AddGiftChance();
            }
        }

        public void AddWheelDataCount(int id)
        {
            if (lstWheelWeightData == null)
            {
                lstWheelWeightData = new List<WheelWeightData>();
            }

            // Only an existing entry is counted and an unknown id is ignored, so
            // GetWheelWeightData must create the entry first.
            for (int i = 0; i < lstWheelWeightData.Count; i++)
            {
                if (lstWheelWeightData[i].id == id)
                {
                    lstWheelWeightData[i].rewardCount++;
                    SetDataDirty();
                    return;
                }
            }
        }

        public WheelWeightData GetWheelWeightData(int id)
        {
            if (lstWheelWeightData == null)
            {
                lstWheelWeightData = new List<WheelWeightData>();
            }

            WheelWeightData weightData = null;

            for (int i = 0; i < lstWheelWeightData.Count; i++)
            {
                if (lstWheelWeightData[i].id == id)
                {
                    weightData = lstWheelWeightData[i];
                    break;
                }
            }

            // An unknown id gets a new entry with count 0, which is stored in the list and marked
            // dirty, so callers never receive null.
            if (weightData == null)
            {
                weightData = new WheelWeightData();
                weightData.id = id;
                weightData.rewardCount = 0;
                lstWheelWeightData.Add(weightData);
                SetDataDirty();
            }

            return weightData;
        }
    }
}
