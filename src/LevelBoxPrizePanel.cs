/*
 * Shows a level-box prize: a ball skin passed as the first open argument, plus a coin amount that
 * depends on how the install was attributed. OnPanelOpen resets the per-opening state and fills
 * the view. The double button starts a rewarded ad, and a successful ad calls GetReward, which
 * grants the prize once and then hides the panel. Close and the back key only hide the panel and
 * grant nothing. When the hide animation ends, the panel closes itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;


namespace SydaTia.Game
{
	public class LevelBoxPrizePanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnClose;
		[SerializeField] private Button m_BtnDouble;

		[SerializeField] private Text m_TxtReward;
		[SerializeField] private Image m_ImgSkin;

		[SerializeField] private GameObject m_ObjReward;
		[SerializeField] private GameObject m_ObjReward_Extra;

		private ResLoader m_Loader;

		/// <summary>
		/// Guards GetReward so a repeated ad callback cannot grant the prize twice in one opening;
		/// OnPanelOpen resets it.
		/// </summary>
		private bool m_Rewarded = false;
		private int m_RewardNum = 0;
		private int m_RewardSkin = -1;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();

			m_Loader = ResLoader.Allocate("BoxPrize");

			m_BtnClose.onClick.AddListener(OnClickClose);
			m_BtnDouble.onClick.AddListener(OnClickDouble);
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			m_Rewarded = false;
			m_RewardNum = 0;
			m_RewardSkin = -1;

			this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			if (args != null && args.Length > 0)
			{
				// The argument is parsed from its string form, so an int or a numeric string both
				// work and anything else throws; a skin id of zero or less hides the reward object
				// and later grants no skin.
				m_RewardSkin = int.Parse(args[0].ToString());
				m_ObjReward.SetActive(m_RewardSkin > 0);
				TDBall ballInfo = TDBallTable.GetData(m_RewardSkin);
				if (ballInfo != null)
				{
					Debug.Log(ballInfo.icon);
					m_ImgSkin.sprite = m_Loader.FindSprite("BallsSpritesData", ballInfo.icon);
					m_ImgSkin.SetNativeSize();
				}
			}

			// The 500 coins go to non-organic installs only.
			bool isAfNonOrganic = GameExtensions.IsAfNonOrganic();

			// Example: a non-organic install shows "+500 Coins" with the extra object visible; any
			// other install shows "+0 Coins" with it hidden.
			m_RewardNum = isAfNonOrganic ? 500 : 0;
			m_ObjReward_Extra.SetActive(isAfNonOrganic);
			m_TxtReward.text = string.Format("+{0} Coins", m_RewardNum);

			// The button stays visible but cannot be pressed while no rewarded ad is ready.
			m_BtnDouble.interactable = GameExtensions.IsRewardReady("Reward0");
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			OnClickClose();

			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}

		private void OnClickClose()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
		}

		private void OnClickDouble()
		{
			AdDisplayer.Builder()
				.SetOnAdShowResultCallback(OnAdFinishedEvent)
				.SetForceShow(true)
				.SetPlacementID("LackOfMoneyReward")
				.Show("LevelBoxPrizePanel");
		}

		/// <summary>
		/// 广告结束的回调
		/// </summary>
		private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			if (isShowSuccess && isRewardSuccess)
			{
				GetReward();
			}
		}

		private void GetReward()
		{
			if (m_Rewarded)
				return;

			m_Rewarded = true;
			// The coin amount is added once and is not multiplied, even though the button is the
			// double button.
			PlayerInfoMgr.AddGems(m_RewardNum);
			if (m_RewardSkin > 0)
			{
				// The skin is unlocked first and then selected, so the granted ball becomes the
				// current one.
				DataClassHandler<GameData>.data.ballData.UnlockHiddenBall(m_RewardSkin);
				DataClassHandler<GameData>.data.ballData.SetBallId(m_RewardSkin, true);
			}

			OnClickClose();
		}
	}
}
