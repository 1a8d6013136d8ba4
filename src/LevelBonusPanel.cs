/*
 * Level-up panel that shows the current and next level and grants wheel chances. Claim grants the
 * base amount, and double plays a rewarded ad and grants m_RewardRate times that amount. The close
 * button and the back key both route to claim, so dismissing still grants the base reward. Each
 * grant sends OnLevelConfirm and hides the panel. A claim may also show an interstitial ad.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LevelBonusPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Button m_BtnClaim;
        [SerializeField]
        private Button m_BtnDouble;
        [SerializeField]
        private Text m_TxtBtnClaim;
        [SerializeField]
        private Text m_TxtLvl;
        [SerializeField]
        private Text m_TxtNextLvl;
        [SerializeField]
        private GameObject m_ObjReward;
        [SerializeField]
        private Text m_TxtDouble;
        [SerializeField]
        private Text m_TxtReward;
        private bool m_Rewarded = false;
        private int m_Counter = 0;
        /// <summary>
        /// Neither this nor m_RewardRate changes in this class, so the labels always read "x3" and
        /// "x 1".
        /// </summary>
        private int m_RewardNum = 1;
        private int m_RewardRate = 3;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // The close button is deliberately wired to claim rather than OnClickClose.
            m_BtnClose.onClick.AddListener(OnClickClaim);
            m_BtnClaim.onClick.AddListener(OnClickClaim);
            m_BtnDouble.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Rewarded = false;
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel, -1, null);
            m_TxtDouble.text = string.Format("x{0}", m_RewardRate);
            m_TxtReward.text = string.Format("x {0}", m_RewardNum);
            m_TxtLvl.text = string.Format("Level {0}", DataClassHandler<GameData>.data.levelData.GetCurGrade());
            m_TxtNextLvl.text = string.Format("Level {0}", DataClassHandler<GameData>.data.levelData.GetCurGrade() + 1);
            // Non-organic players see the reward row, the double button (only when an ad is ready)
            // and a "Claim" label; others see "Next". Claim grants wheel chances either way.
            bool isAfNonOrganic = GameExtensions.IsAfNonOrganic();
            m_ObjReward.SetActive(isAfNonOrganic);
            m_BtnDouble.gameObject.SetActive(isAfNonOrganic && GameExtensions.IsRewardReady("Reward0"));
            m_TxtBtnClaim.text = isAfNonOrganic ? "Claim" : "Next";
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // Same as pressing claim, so the back key also grants and may trigger the
            // interstitial.
            OnClickClaim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnClickClaim()
        {
            // The grant runs first and starts the hide; the interstitial follows. Example: grade 4
            // shows the ad, grade 5 is skipped explicitly, and grade 3 or lower never shows it.
            GetReward();
            if (DataClassHandler<GameData>.data.levelData.GetCurGrade(0) > 3 && !AdsMgr.S.isNoAdsMode && DataClassHandler<GameData>.data.levelData.GetCurGrade(0) != 5)
            {
                AdDisplayer.Builder()
                    .SetForceShow(true)
                    .SetPlacementID("MainInter")
                    .Show("EvenGrade");
            }
        }
        private void OnClickDouble()
        {
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("LackOfMoneyReward")
                .Show("LevelBonusPanel");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // If claim already ran, m_Rewarded makes this a no-op, so doubling only works
                // before claiming.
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
            // Example: rate 3 with m_RewardNum 1 adds 3 chances, and a plain claim adds 1.
            DataClassHandler<GameData>.data.wheelData.AddChance(rate * m_RewardNum);
            EventSystem.S.Send(EventID.OnLevelConfirm);
            OnClickClose();
        }
    }
}
