/*
 * Offers the pending rewards held in MessageCell.rewardInfos behind a rewarded ad. On open it
 * splits them into coin and cash entries, shows an icon for each present type with a summed label,
 * and builds OnReward to claim every entry. Enter plays the ad and, on success, invokes OnReward
 * and closes. Cancel clears the shared reward list and closes. The close button closes without
 * clearing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class PopupPanel : AbstractAnimPanel
    {
        [SerializeField] Button m_EnterBtn;
        [SerializeField] Button m_CancleBtn;
        [SerializeField] Button m_CloseBtn;
        [SerializeField] GameObject[] m_RewardItemShow;
        [SerializeField] Text m_RewardDesLable;

        /// <summary>
        /// Rebuilt on every open from lists captured by lambdas, so it claims exactly the entries
        /// shown at that open.
        /// </summary>
        Action OnReward;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_EnterBtn.onClick.AddListener(OnEnterClick);
            m_CancleBtn.onClick.AddListener(OnCancleClick);
            // Unlike cancel, this leaves MessageCell's reward list in place.
            m_CloseBtn.onClick.AddListener(()=>
            {
                CloseSelfPanel();
            });
        }

        void OnCancleClick()
        {
            MessageCell.ResetRewardInfos();
            OnReward = null;
            CloseSelfPanel();
        }

        void OnEnterClick()
        {
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnAdCallBack)
                .SetForceShow(true)
                .SetPlacementID("SpecialLevelReward")
                .Show("GiftScene");
        }
        private void OnAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // With no coin or cash entries OnReward stays null; nothing is granted but the
                // panel still closes.
                OnReward?.Invoke();
                CloseSelfPanel();
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Cleared first because the handlers below are added with +=; without this, a reopen
            // would grant earlier rewards again.
            OnReward = null;
            List<RewardInfo> infos = MessageCell.rewardInfos;
            // Entries of any other reward type are ignored and never claimed by this panel.
            List<RewardInfo> coinReward = infos.Where(info => info.rewardType.Equals(RewardInfo.RewardType.Coins)).ToList();
            List<RewardInfo> cashReward = infos.Where(info => info.rewardType.Equals(RewardInfo.RewardType.Cash)).ToList();

            bool coinEnable = coinReward.Count > 0;
            bool cashEnable = cashReward.Count > 0;

            // Slot 0 is the coin icon and slot 1 the cash icon, so the array needs at least two
            // elements.
            m_RewardItemShow[0].SetActive(coinEnable);
            m_RewardItemShow[1].SetActive(cashEnable);

            string rewardDes = string.Empty;

            if (coinEnable)
            {

                OnReward += () =>
                {
                    coinReward.ForEach((RewardInfo info) =>
                    {
                        info.GetReward();
                    });
                };

                float coinSum = 0;
                coinReward.ForEach((RewardInfo info) =>
                {
                    coinSum += info.rewardNum;
                });
                // Example: coin entries of 50 and 30 give " +80 Coins ", and a cash entry of 1.5
                // then appends "+1.5 Cash".
                rewardDes += string.Format(" +{0} Coins ", coinSum);
            }

            if (cashEnable)
            {
                OnReward += () =>
                {
                    cashReward.ForEach((RewardInfo info) => 
                    {
                        info.GetReward();
                    });
                };

                float cashSum = 0;
                cashReward.ForEach((RewardInfo info) =>
                {
                    cashSum += info.rewardNum;
                });
                rewardDes += string.Format("+{0} Cash", cashSum);
            }

            m_RewardDesLable.text = rewardDes;
        }

        protected override void OnOpen() {
            base.OnOpen();
            this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }
    }
}
