/*
 * Chooses level chest rewards from TDGiftsLevelTable while skipping rows already recorded in
 * rewardInfoID. Picking a reward records nothing; only AddRewardInfo adds an id. Until the caller
 * records a picked row, the same row can be offered again.
 */
using System.Collections.Generic;
using System.Linq;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 关卡宝箱奖励数据
    /// </summary>
    public class GiftsLevelData : IDataClass
    {
        public List<int> rewardInfoID;

        public void AddRewardInfo(int tdID)
        {
            // -1 is ignored; any other id is appended, even if it is already present.
            if (tdID == -1) return;

            if (rewardInfoID == null)
                rewardInfoID = new List<int>();
            rewardInfoID.Add(tdID);
        }

        public RewardInfo GetRandomRewardInfo()
        {
            if (rewardInfoID == null)
                rewardInfoID = new List<int>();
            RewardInfo rewardInfo = null;
            var tdList = TDGiftsLevelTable.dataList;
            if (rewardInfoID.Count == 0)
            {
                // Ids are counted from 1 and the upper bound is exclusive, so Count + 1 reaches the last id.
                var tdIDRandom = UnityEngine.Random.Range(1, TDGiftsLevelTable.dataList.Count + 1);
                var tempTdData = TDGiftsLevelTable.GetData(tdIDRandom);
                rewardInfo = TDGiftsLevelTable.GetRewardInfoByTdData(tempTdData);
                rewardInfo.tdDataID = tempTdData.id;
                return rewardInfo;
            }
            // Maps each recorded id to its table row, then removes those rows from the full table
            // to leave only the rows not yet given.
            var alreadyHasTdList = rewardInfoID.Select(TDGiftsLevelTable.GetData).ToList();
            var shouldHasTdList = tdList.Except(alreadyHasTdList).ToList();
            if (shouldHasTdList != null && shouldHasTdList.Count > 0)
            {
                // Unity's integer Random.Range excludes the upper bound, so any index of the
                // remaining list can come up.
                var tdDataRandom = shouldHasTdList[Random.Range(0, shouldHasTdList.Count)];
                rewardInfo = TDGiftsLevelTable.GetRewardInfoByTdData(tdDataRandom);
                rewardInfo.tdDataID = tdDataRandom.id;
            }
            else
            {
                // Once every row has been given, a fixed reward of 2000 coins is returned with
                // tdDataID left unset.
                rewardInfo = new RewardInfo {rewardType = RewardInfo.RewardType.Coins, rewardNum = 2000};
            }
            return rewardInfo;
        }
    }
}
