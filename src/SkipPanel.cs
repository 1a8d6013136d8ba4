/*
 * Offers three choices for the current level: watch a rewarded ad to skip it, watch one to retry
 * it, or close. Both ad buttons request the ad and hide this panel straight away, so the ad
 * callbacks run without waiting on the panel. On success the callbacks add one health, signal
 * either level completion or a ball reset, and lower the saved box counter when it is odd. Closing
 * clears the level tips flag and reports the level as not completed.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SkipPanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnClose;
		[SerializeField] private Button m_BtnSkip;
		[SerializeField] private Button m_BtnRetry;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();

			m_BtnClose.onClick.AddListener(() =>
				{
					CloseSlef();

					LevelMgr.S.IsShowTips = false;

					EventSystem.S.Send(EventID.OnLevelComplete, false);
				});
			m_BtnSkip.onClick.AddListener(SkipLevel);
			m_BtnRetry.onClick.AddListener(RetryLevel);
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			// The close button is hidden on open and shown only after the delayed call, so during
			// that delay only skip and retry can be pressed.
			m_BtnClose.gameObject.SetActive(false);

			this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			this.CallWithDelay(()=>{

				m_BtnClose.gameObject.SetActive(true);

			}, 1);
		}

		protected override void OnClose ()
		{
			base.OnClose ();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}

		private void CloseSlef()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);

			HideSelfWithAnim();
		}

		private void SkipLevel()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);

			AdDisplayer.Builder()
				.SetOnAdShowResultCallback(OnAdFinishedEvent)
				.SetForceShow(true)
				.SetPlacementID("LevelReward")
				.Show("SkipPanel");

			// Hides right after the ad request, without waiting for the ad's result.
			HideSelfWithAnim ();
		}

		/// <summary>
		/// 广告结束的回调
		/// </summary>
		private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			if (isShowSuccess && isRewardSuccess)
			{
				// A skip counts as a completion: one health is supplied and OnLevelComplete is
				// sent with true.
				LevelMgr.S.SupplyHealth(1);

				EventSystem.S.Send(EventID.OnLevelComplete, true);

				BetterBoxCount();
			}
		}

		private void RetryLevel()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			AdDisplayer.Builder()
				.SetOnAdShowResultCallback(OnAdFinishedEventRetry)
				.SetForceShow(true)
				.SetPlacementID("LevelReward")
				.Show("RetryPanel");

			HideSelfWithAnim ();
		}

		/// <summary>
		/// 广告结束的回调
		/// </summary>
		private void OnAdFinishedEventRetry(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			if (isShowSuccess && isRewardSuccess)
			{
				LevelMgr.S.SupplyHealth(1);

				// A retry resets the ball instead of completing the level.
				EventSystem.S.Send(EventID.ResetBall);

				BetterBoxCount();
			}
		}

		private void BetterBoxCount()
		{
			// Only an odd, positive count is lowered and marked dirty for saving: 3 becomes 2,
			// while 2 or 0 stay unchanged.
			if (DataClassHandler<GameData>.data.boxShowCount > 0 && DataClassHandler<GameData>.data.boxShowCount % 2 == 1)
			{
				DataClassHandler<GameData>.data.boxShowCount--;
				DataClassHandler<GameData>.data.SetDataDirty();
			}
		}
	}
}
