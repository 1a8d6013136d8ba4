/*
 * Shows a coin reward and an optional cash reward passed in at open. The reward is granted once,
 * either at face value or, after a rewarded ad, multiplied by m_RewardRate. The close button, the
 * claim button and the back key all call GetReward with rate 1, so dismissing the panel also
 * claims the base reward. GetReward is guarded by m_Rewarded; it plays a sound, adds both
 * currencies, notifies the top info display and hides the panel. The hide-complete callback then
 * closes the panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class RewardPanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnClose;
		[SerializeField] private Button m_BtnClaim;
		[SerializeField] private Button m_BtnDouble;

		[SerializeField] private Text m_TxtDouble;
		[SerializeField] private Text m_TxtReward;
		[SerializeField] private Text m_TxtRewardCash;
		[SerializeField] private GameObject m_ObjReward;
		[SerializeField] private GameObject m_ObjRewardCash;

		/// <summary>
		/// Set on the first grant, so later claims or ad callbacks in the same opening do nothing;
		/// OnPanelOpen resets it.
		/// </summary>
		private bool m_Rewarded = false;
		private int m_RewardNum = 0;
		private float m_RewardCash = 0;
		private int m_RewardRate = 2;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();

			m_BtnClose.onClick.AddListener(OnClickClaim);
			m_BtnClaim.onClick.AddListener(OnClickClaim);
			m_BtnDouble.onClick.AddListener(OnClickDouble);
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			m_Rewarded = false;
			m_RewardNum = 0;
			m_RewardCash = 0;

			this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			if (args != null && args.Length > 0)
			{
				m_RewardNum = int.Parse(args[0].ToString());
				// Cash is read only from a second argument, and only while the player's cash is
				// under 8; otherwise it stays 0 and its row is hidden.
				if (args.Length >1 && PlayerInfoMgr.playerCashs < 8f)
				{
					m_RewardCash = float.Parse(args[1].ToString());
				}
				m_ObjReward.SetActive(m_RewardNum > 0);
				m_ObjRewardCash.SetActive(m_RewardCash > 0);
			}

			// Small rewards get the bigger multiplier: 150 coins with 0.05 cash gives x3, while
			// 300 coins or 0.5 cash gives x2.
			m_RewardRate = (m_RewardNum <= 200 && m_RewardCash <= 0.1f) ? 3 : 2;
			m_TxtDouble.text = $"x{m_RewardRate}";

			// Unlike a disabled button, this one is hidden outright when no rewarded ad is ready.
			m_BtnDouble.gameObject.SetActive(GameExtensions.IsRewardReady("Reward0"));
			
			m_TxtReward.text = string.Format("+{0} Coins", m_RewardNum);
			m_TxtRewardCash.text = string.Format("+{0} Dollar", m_RewardCash);
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			OnClickClaim();

			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}

		private void OnClickClose()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound, false);
			HideSelfWithAnim();
		}

		private void OnClickClaim()
		{
			GetReward();
		}

		private void OnClickDouble()
		{
			AdDisplayer.Builder()
				.SetOnAdShowResultCallback(OnAdFinishedEvent)
				.SetForceShow(true)
				.SetPlacementID("LackOfMoneyReward")
				.Show("RewardPanel");
		}

		private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			if (isShowSuccess && isRewardSuccess)
			{
				GetReward(m_RewardRate);
			}
		}

		private void GetReward(int rate = 1)
		{
			if (m_Rewarded)
				return;

			m_Rewarded = true;

			AudioMgr.S.PlaySound("Effect_Levelup", false);

			// Example: with rate 3, 150 coins and 0.05 cash, this adds 450 coins and 0.15 cash.
			PlayerInfoMgr.AddGems(rate * m_RewardNum);
			PlayerInfoMgr.AddCash(rate * m_RewardCash);
			EventSystem.S.Send(EventID.OnTopInfoUpdate);

			OnClickClose();
		}
	}
}
