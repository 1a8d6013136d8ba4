/*
 * Shows one card's image and cost for the card id passed as the first open argument. It also
 * offers a free-coins button that plays a rewarded ad and, on success, adds Define.DIRECT_COINS
 * gems and refreshes the top bar. The button is shown only if an ad is ready when the panel opens,
 * and a click re-checks readiness.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShowCardDesPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image m_ImgCard;
        [SerializeField]
        private Text m_TxtCardNeed;
        [SerializeField]
        private Button m_BtnFreeTokens;
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Text m_TxtFreeTokens;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnFreeTokens.onClick.AddListener(OnClickGetTokens);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_TxtFreeTokens.text = string.Format("Free {0} Coins", Define.DIRECT_COINS);
            m_BtnFreeTokens.gameObject.SetActive(AdsMgr.S.GetAdInterface("Reward0").isAdReady);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            if (args != null && args.Length > 0)
            {
                // Unboxes directly, so the argument must be a boxed int; a string or any other
                // type throws InvalidCastException.
                int cardId = (int)args[0];
                TDCards data = TDCardsTable.GetData(cardId);
                // An unknown id leaves the image and cost from the previous opening.
                if (data != null)
                {
                    m_ImgCard.sprite = FindSprite(data.icon);
                    // Uses the same default cost and parsing as CardPrefab.Init, so both panels
                    // show the same number.
                    int need = 100000000;
                    if (!string.IsNullOrEmpty(data.needTikcets))
                    {
                        int.TryParse(data.needTikcets, out need);
                    }
                    m_TxtCardNeed.text = string.Format("{0:N0}", need);
                }
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }
        private void OnClickGetTokens()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            // Re-checked because the ad can stop being ready after the button was shown.
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(OnAdFinishedEvent)
                    .SetForceShow(true)
                    .SetPlacementID("LevelReward")
                    .Show("RedeemPanelFreeTokens");
            }
            else
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // The reward is added only when the ad both showed and reported a reward.
                PlayerInfoMgr.AddGems(Define.DIRECT_COINS);
                EventSystem.S.Send(EventID.OnTopInfoUpdate);
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
