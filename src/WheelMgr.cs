/*
 * Chooses the prize wheel's reward id. Each spin raises the total spin count. A wheel that lists
 * the new total among its guaranteed counts, and is under its reward cap, wins outright. Otherwise
 * a slot is drawn by weight from the current weight column. InitWheelIds must fill the list after
 * OnSingletonInit; with an empty list the draw returns 0.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// 转盘管理
	/// </summary>
	[TMonoSingleton("GamePlay/WheelMgr")]
	public class WheelMgr:TMonoSingleton<WheelMgr>
	{
		List<TDWheel> lstWheels;
		
		Dictionary<int, List<int>> m_DicRandomWheel;

		private WheelData m_WheelData;

		private TDWheel m_RewardWheel;

		public override void OnSingletonInit()
		{
			base.OnSingletonInit();

			m_RewardWheel = null;
			m_WheelData = DataClassHandler<GameData>.data.wheelData;
			lstWheels = new List<TDWheel>();
			m_DicRandomWheel = new Dictionary<int, List<int>>();
		}

		public void InitWheelIds()
		{
			lstWheels.Clear();

			for (int i = 0; i < TDWheelTable.count; ++i)
			{
				lstWheels.Add(TDWheelTable.dataList[i]);
			}
		}

		public int GetRandamRewardId()
		{
			m_WheelData.AddTotalWheelCount();
			m_RewardWheel = null;
			GetAvaliableWheel();
			// Every wheel that qualifies has its reward count raised, and the last one in table
			// order is the one returned.
			if (m_RewardWheel != null)
			{
				return m_RewardWheel.id;
			}

			int totalWeights = 0;
			
			m_DicRandomWheel.Clear();

			// Selects the column in each wheel's LstWheelWeights, so it must be within every
			// list's range.
			int weightIndex = DataClassHandler<GameData>.data.wheelData.weight;

			for (int i = 0; i<lstWheels.Count; ++i)
			{
				List<int> lstRandom = new List<int>();
				// Each wheel gets the range from the running total to the total plus its weight.
				// For weights 5, 3 and 2 the ranges are 0–5, 5–8 and 8–10, so a roll of 6 picks
				// the second wheel.
				if (i == 0)
				{
					lstRandom.Add(0);
					lstRandom.Add(totalWeights + lstWheels[i].LstWheelWeights[weightIndex]);
				}else
				{
					lstRandom.Add(totalWeights);
					lstRandom.Add(totalWeights + lstWheels[i].LstWheelWeights[weightIndex]);
				}
				totalWeights += lstWheels[i].LstWheelWeights[weightIndex];
				// A duplicate wheel id would make this Add throw.
				m_DicRandomWheel.Add(lstWheels[i].id, lstRandom);
			}

			int randomIndex = RandomHelper.Range(0, totalWeights);

			foreach(int id in m_DicRandomWheel.Keys)
			{
				if (randomIndex >= m_DicRandomWheel[id][0] && randomIndex < m_DicRandomWheel[id][1])
				{
					return id;
				}
			}
			
			// Reached when no range holds the roll, for example when all weights are zero.
			return 0;
		}

		void GetAvaliableWheel()
		{
			for (int i=0; i<lstWheels.Count; ++i)
			{
				CheckRewardWheel(lstWheels[i]);
			}
		}

		void CheckRewardWheel(TDWheel tdWheel)
		{
			WheelWeightData wheelWeightData = m_WheelData.GetWheelWeightData(tdWheel.id);
			// Wheels already at their reward cap never win through a guaranteed count.
			if (wheelWeightData.rewardCount >= tdWheel.rewardCount)
			{
				return;
			}
			
			for(int j=0; j<tdWheel.LstWheelCount.Count; ++j)
			{
				if (m_WheelData.totalWheelCount == tdWheel.LstWheelCount[j] &&
				    (wheelWeightData.rewardCount < tdWheel.rewardCount))
				{
					m_RewardWheel = tdWheel;
					m_WheelData.AddWheelDataCount(tdWheel.id);
					break;
				}
			}
		}
	}
}
