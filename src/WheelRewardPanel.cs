/*
 * Shows a wheel prize of coins and optional cash passed in at open. The prize is granted once: at
 * face value through the claim button or the back key, or multiplied by m_RewardRate after a
 * successful rewarded ad. GetReward blocks a second grant with m_Rewarded, adds both currencies,
 * notifies the top info display and hides the panel. The hide-complete callback then closes the
 * panel. Unlike RewardPanel, cash is read from the second argument with no check on the player's
 * balance.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class WheelRewardPanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnClaim;
		[SerializeField] private Button m_BtnDouble;

		[SerializeField] private Text m_TxtDouble;
		[SerializeField] private Text m_TxtReward;
		[SerializeField] private Text m_TxtRewardCash;
		[SerializeField] private GameObject m_ObjReward;
		[SerializeField] private GameObject m_ObjRewardCash;

		/// <summary>
		/// Reset on each open and set on the first grant, so ad callbacks or repeated claims in the
		/// same opening add nothing more.
		/// </summary>
		private bool m_Rewarded = false;
		private int m_RewardNum = 0;
		private float m_RewardCash = 0;
		private int m_RewardRate = 2;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();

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
				if (args.Length > 1)
					m_RewardCash = float.Parse(args[1].ToString());
				m_ObjReward.SetActive(m_RewardNum > 0);
				m_ObjRewardCash.SetActive(m_RewardCash > 0);
			}

			m_RewardRate = (m_RewardNum <= 200 && m_RewardCash <= 0.1f) ? 2 : 2;
			m_TxtDouble.text = $"x{m_RewardRate}";

			// The double button is hidden outright when no rewarded ad is ready.
			m_BtnDouble.gameObject.SetActive(GameExtensions.IsRewardReady("Reward0"));

			m_TxtReward.text = $"+ {m_RewardNum} Coins";
			// Example: 150 coins and 0.5 cash show "+ 150 Coins" and "+ $0.5".
			m_TxtRewardCash.text = $"+ ${m_RewardCash}";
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
				.Show("WheelRewardPanel");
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

			// rate is 1 for a plain claim and m_RewardRate after an ad, so 150 coins doubled adds
			// 300.
			PlayerInfoMgr.AddGems(rate * m_RewardNum);
			PlayerInfoMgr.AddCash(rate * m_RewardCash);
			EventSystem.S.Send(EventID.OnTopInfoUpdate);

			OnClickClose();
		}

		private void OnClickClose()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound, false);

			HideSelfWithAnim();
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			// The back key claims the prize at face value rather than only closing the panel.
			OnClickClaim();

			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}
	}
}
