/*
 * Static wallet over the saved GameData, whose constructor loads the data and enables autosave.
 * Each Add method rejects a change that would push its balance below zero and sends
 * MoneyNotEnough, with 0 for cash and coins and 1 for gems. Otherwise it applies the change and
 * sends an add event. GetTokenRate maps the gem balance to a multiplier band, and SyncToken rounds
 * a token count down to hundreds.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class PlayerInfoMgr : DataClassHandler<GameData>
	{
		public static EventSystem itemEventSystem = new EventSystem();

		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public PlayerInfoMgr()
		{
			Load();
			
			EnableAutoSave();
		}

		public static BigInteger playerCoins
		{
			get
			{
				return m_Data.GetCoins();
			}
		}
		
		public static BigInteger playerGems
		{
			get
			{
				return m_Data.GetGems();
			}
		}

		public static float playerCashs
		{
			get
			{
				return m_Data.GetCashs();
			}
		}
		

		public static bool AddCash(float count)
		{
			if (count < 0 && PlayerInfoMgr.playerCashs + count < 0)
			{
				TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
				return false;
			}

			// A zero change returns true without touching data or sending an event.
			if (count != 0.0f)
			{
				m_Data.AddCashCount(count);
				TSingleton<EventSystem>.S.Send(EventID.OnCashAdd, count);
			}
			
			return true;
		}

		public static bool AddCoins(BigInteger count)
		{
			// With infinityMaster set, every coin change succeeds without changing the balance or
			// sending events.
			if (m_Data.infinityMaster)
			{
				return true;
			}
			
			if (count < 0 && PlayerInfoMgr.playerCoins + count < 0)
			{
				TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
				return false;
			}
		
			m_Data.AddGoldCount(count);
			// The event carries only whether the count was positive, so a zero or a spend sends
			// false.
			TSingleton<EventSystem>.S.Send(EventID.OnCoinsAdd, count > 0);
			
			return true;
		}
		
		public static bool AddGems(BigInteger count)
		{
			if (count < 0 && PlayerInfoMgr.playerGems + count < 0)
			{
				TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 1);
				return false;
			}
		
			m_Data.AddGemCount(count);
			TSingleton<EventSystem>.S.Send(EventID.OnGemAdd, count.ToString());
			
			return true;
		}

		public static float GetTokenRate()
		{
			// The bands are half-open ranges, and a balance below 3,700,000 falls through to 1.
			// For example, 4,000,000 gems give 0.8.
			if (playerGems >= 3700000 && playerGems < 3800000)
			{
				return 0.9f;
			}

			if (playerGems >= 3800000 && playerGems < 3940000)
			{
				return 0.85f;
			}
			
			if (playerGems >= 3940000 && playerGems < 4170000)
			{
				return 0.8f;
			}
			
			if (playerGems >= 4170000 && playerGems < 4420000)
			{
				return 0.7f;
			}
			
			if (playerGems >= 4420000 && playerGems < 4680000)
			{
				return 0.6f;
			}
			if (playerGems >= 4680000 && playerGems < 4970000)
			{
				return 0.5f;
			}
			if (playerGems >= 4970000 && playerGems < 5270000)
			{
				return 0.4f;
			}
			if (playerGems >= 5270000 && playerGems < 5580000)
			{
				return 0.3f;
			}
			if (playerGems >= 5580000 && playerGems < 5910000)
			{
				return 0.2f;
			}
			if (playerGems >= 5910000)
			{
				return 0.1f;
			}

			return 1;
		}
		
		public static int SyncToken(int token)
		{
			// Integer division truncates: 1,234 becomes 1,200, while 50 becomes 0 and is then
			// raised to the minimum of 100.
			int newToken = token / 100;
			newToken *= 100;
			
			newToken = Mathf.Max(100, newToken);
			return newToken;
		}
	}
}
