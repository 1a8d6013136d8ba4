/*
 * Shows a reward of coins and optional cash, with a double button that plays a rewarded ad and
 * then grants the amounts multiplied by m_RewardRate. The amounts come from the open arguments,
 * and cash is read only while the player holds less than 8 cash. The close button and the back key
 * hide the panel without granting anything. The m_Rewarded flag makes the grant happen at most
 * once per opening, and the panel closes itself when its hide animation completes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GiftRewardPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Button m_BtnDouble;
        [SerializeField]
        private Text m_TxtReward;
        [SerializeField]
        private Text m_TxtRewardCash;
        [SerializeField]
        private GameObject m_ObjReward;
        [SerializeField]        
        private GameObject m_ObjRewardCash;
        /// <summary>
        /// Reset on every open; GetReward sets it before granting, so repeated ad callbacks cannot
        /// pay out twice.
        /// </summary>
        private bool m_Rewarded = false;
        private int m_RewardNum = 0;
        private float m_RewardCash = 0;
        /// <summary>
        /// Recomputed on every open, so the starting value only matters until the first open.
        /// </summary>
        private int m_RewardRate = 2;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnDouble.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            m_Rewarded = false;
            m_RewardNum = 0;
            m_RewardCash = 0;
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel, -1, null);
            if (args != null && args.Length > 0)
            {
                // Parsing through ToString accepts a boxed int or a numeric string; anything else
                // makes int.Parse throw.
                m_RewardNum = int.Parse(args[0].ToString());
                // Without a second argument, or once the player has 8 cash or more, the cash stays
                // 0 and its row is hidden.
                if (args.Length > 1 && PlayerInfoMgr.playerCashs < 8f)
                {
                    m_RewardCash = float.Parse(args[1].ToString());
                }
                // With no arguments these two objects keep whatever visibility they had before.
                m_ObjReward.SetActive(m_RewardNum > 0);
                m_ObjRewardCash.SetActive(m_RewardCash > 0);
            }

            // Small rewards get a bigger multiplier: 150 coins with 0.05 cash gives rate 3, while
            // 250 coins, or any cash above 0.1, gives rate 2.
            m_RewardRate = m_RewardNum <= 200 && m_RewardCash <= 0.1f ? 3 : 2;
            // The double button shows only while a rewarded ad is ready.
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
            HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }
        private void OnClickDouble()
        {
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("LackOfMoneyReward")
                .Show("GiftRewardPanel");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // Only this path grants, so the default rate of 1 in GetReward is never used from
                // this panel.
                GetReward(m_RewardRate);
            }
        }

        private void GetReward(int rate = 1)
        {
            if (m_Rewarded)
            {
                return;
            }
            m_Rewarded = true;
            TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Levelup");
            // The coin amount is added through AddGems, and the top bar is refreshed afterwards by
            // the OnTopInfoUpdate event.
            PlayerInfoMgr.AddGems(rate * m_RewardNum);
            PlayerInfoMgr.AddCash(rate * m_RewardCash);
            EventSystem.S.Send(EventID.OnTopInfoUpdate);
            // Hiding goes through OnClickClose, so the click sound also plays after the level-up
            // sound.
            OnClickClose();
            TSingleton<GiftBoxMgr>.S.ResetTime();
        }
    }
}
