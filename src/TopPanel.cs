/*
 * Runs the lottery screen's top bar: gem and cash text, sign-in state, Back, redeem, withdraw and
 * gift buttons, and two tabs that swap between the wheel and the card-flip panel. Outside code
 * drives it through global events registered in OnUIInit, and OnTopLottery enters lottery mode by
 * hiding world UI, muting music, showing the bar and opening a tab. m_TopPanelID records a
 * sub-panel opened from the bar, so Back either sends OnTopBack to it or leaves lottery mode. Tab
 * switches lock the toggles briefly, and the wheel locks them and Back while spinning.
 */
using Ixberex;
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TopPanel : AbstractAnimPanel
    {
        [SerializeField]
        GameObject m_ObjBtnsParent;

        [SerializeField]
        Text m_TxtGems;

        [SerializeField]
        Text m_TxtCashes;

        [SerializeField]
        FBPhotoView m_PhotoView;

        [SerializeField]
        Text m_TxtUsername;

        [SerializeField]
        Button m_BtnRedeem;

        [SerializeField]
        Button m_BtnWithDraw;

        [SerializeField]
        Button m_BtnLogin;

        [SerializeField]
        Button m_BtnBack;

        [SerializeField]
        List<Toggle> m_ToggleTags;

        [SerializeField]
        Button m_BtnGift;

        [SerializeField]
        Text m_TxtLeftGiftTime;

        /// <summary>
        /// -1 means no sub-panel is open from the bar; OnClickRedeem sets it to the redeem panel's
        /// id, and OnClickBack or a true OnBottomInfoShow resets it to -1.
        /// </summary>
        int m_TopPanelID = -1;

        /// <summary>
        /// Last tab opened; OnTopLottery reopens this tab when no tab index arrives in its args.
        /// </summary>
        UIID m_ToggleId = UIID.WheelPanel;

        protected override void OnUIInit()
        {
            m_BtnLogin.onClick.AddListener(OnClickLogin);            
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnRedeem.onClick.AddListener(OnClickRedeem);
            m_BtnWithDraw.onClick.AddListener(OnClickWithDraw);
            m_BtnGift.onClick.AddListener(OnClickGift);

            // Toggle 0 is treated as the wheel tab and toggle 1 as the card tab; with fewer than
            // two, only an error is logged.
            if(m_ToggleTags.Count < 2)
            {
                Log.e("Tags error!");
            }
            else
            {
                m_ToggleTags[0].onValueChanged.AddListener(OnTagToggleSpin);            
                m_ToggleTags[1].onValueChanged.AddListener(OnTagToggleCard);               
            }

            TSingleton<EventSystem>.S.Register(EventID.OnTopLottery, OnTopLottery);         
            TSingleton<EventSystem>.S.Register(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
            TSingleton<EventSystem>.S.Register(SDKEventID.OnFBRefreshPlayerInfoEvent, OnFBRefreshPlayerInfoHandler);
            TSingleton<EventSystem>.S.Register(EventID.OnBottomInfoShow, OnBottomInfoShow);
            TSingleton<EventSystem>.S.Register(EventID.OnTopInfoUpdate, OnTopInfoUpdate);
            TSingleton<EventSystem>.S.Register(EventID.OnBottomToggleLock, OnBottomToggleLock);
        }

        protected override void OnPanelOpen(params object[] param)
        {
            TSingleton<FacebookSocialAdapter>.S.RefreshSelfPlayerInfo();
            UpdateCoins();
            RefeshLoginState();

            // Each handler is called once with key 0 right after registering, so the timer text
            // and gift button match the current state without waiting for an event.
            this.RegisterEvent(EventID.UpdateGiftTime, UpdateGiftTime);
            this.RegisterEvent(EventID.GetGiftReward, GetGiftReward);
            UpdateGiftTime(0);
            GetGiftReward(0);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        /// <summary>
        /// The defaults let it serve as an event handler and also be called directly.
        /// </summary>
        void UpdateCoins(int key = 0, params object[] param)
        {
            m_TxtGems.text = DataClassHandler<GameData>.data.GetGems().ToString();
            m_TxtCashes.text = DataClassHandler<GameData>.data.GetCashs().ToString();
        }

        void OnBottomInfoShow(int key, params object[] param)
        {
            UpdateCoins();

            // param[0] must be a bool, or the cast throws. A false value hides only the bottom
            // info; the coin row stays.
            if (param != null && param.Length > 0)
            {
                bool isShow = (bool)param[0];
                if (isShow)
                {
                    // The bar comes back when a sub-panel has closed, by Back or by itself, so
                    // the next Back leaves the lottery.
                    m_TopPanelID = -1;
                    ShowSubElements("TopPanel_Coins");
                    ShowSubElements("TopPanel_BottomInfo");
                    TSingleton<AdsMgr>.S.HideBannerAd("GamingBanner");
                }
                else
                {
                    HideSubElements("TopPanel_BottomInfo");
                }
            }
        }

        void OnTopInfoUpdate(int key, params object[] param)
        {
            UpdateCoins();
        }

        private void Update()
        {
            // Polled each frame, so the gift button follows GiftState without needing an event.
            if (m_BtnGift != null)
            {
                m_BtnGift.interactable = TSingleton<GiftBoxMgr>.S.GiftState;
            }
        }

        void RefeshLoginState()
        {
            if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
            {
                m_PhotoView.userBase = TSingleton<FacebookSocialAdapter>.S.selfUserInfo;
                m_BtnLogin.gameObject.SetActive(false);
                m_TxtUsername.text = TSingleton<FacebookSocialAdapter>.S.selfUserInfo.userName;
            }
            else
            {
                // Signed out, the name slot shows "Login" and the login button is shown again.
                m_TxtUsername.text = "Login";
                m_BtnLogin.gameObject.SetActive(true);
            }
        }

        void OnFBRefreshPlayerInfoHandler(int key, params object[] args)
        {
            RefeshLoginState();
        }

        void OnFBLoginEvent(int key, params object[] args)
        {
            // The waiting panel is closed before args are checked; with no args it returns without
            // refreshing the login state.
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.NetWaitingPanel);
            if (args == null || args.Length <= 0) return;

            bool success = (bool)args[0];
            if(!success)
            {
                TSingleton<FloatMessage>.S.ShowMsg("Login Failed");
            }
            RefeshLoginState();
        }
        
        private void OnTopLottery(int key, params object[] args)
        {
            // Entering lottery mode: world UI is hidden, music is muted, and
            // OnBottomInfoShow(true) shows the bar, clears m_TopPanelID and hides the gaming
            // banner.
            WorldUIPanel.S.customVisibleFlag = false;

            TMonoSingleton<AudioMgr>.S.isMusicEnable = false;

            OnBottomInfoShow(0, true);      

            // args[0] is a bool asking for the redeem panel and args[1] a tab index parsed from
            // its string; an even value opens the wheel and an odd one the card, so 3 opens the
            // card tab.
            int toggleId = -1;
            if (args != null && args.Length > 1)
            {
                toggleId = int.Parse(args[1].ToString());
                if(toggleId % 2 == 0)
                {
                    m_ToggleTags[0].isOn = true;
                    m_ToggleTags[1].isOn = false;
                    // Setting isOn raises onValueChanged only when the value changes, so this
                    // direct call still opens the tab when the toggle was already on.
                    OnTagToggleSpin(true);
                }
                else
                {
                    m_ToggleTags[1].isOn = true;
                    m_ToggleTags[0].isOn = false;
                    OnTagToggleCard(true);
                }
            }

            // With fewer than two args, toggleId stays -1 and the remembered tab is reopened.
            if (toggleId < 0)
            {
                if(m_ToggleId == UIID.WheelPanel)
                {
                    OnTagToggleSpin(true);
                }
                else
                {
                    OnTagToggleCard(true);
                }
            }

            // Until the "ps_lottery_guide" pref is nonzero, the guide panel opens and a redeem
            // request in args[0] is not acted on.
            if (PlayerPrefs.GetInt("ps_lottery_guide", 0) == 0)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GuideWordsPanel, null, 0);
            }
            else
            {
                if(args != null && args.Length > 0)
                {
                    bool openRedeemPanel = (bool)args[0];
                    if (openRedeemPanel)
                    {
                        OnClickRedeem();
                    }
                }
            }

            // The gift timer is reset only on the first lottery entry; SetInit marks it done so
            // later entries skip it.
            if (!DataClassHandler<GameData>.data.giftData.isInit)
            {
                TSingleton<GiftBoxMgr>.S.ResetTime();
                DataClassHandler<GameData>.data.giftData.SetInit();
            }
        }

        void OnClickLogin()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.SignInPanel);
        }

        void OnClickGift()
            => TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GiftRewardPanel, null, Define.GIFT_REWARD);

        void OnClickBack()
        {   
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            // No sub-panel open: Back leaves lottery mode, turning music back on, closing both tab
            // panels, hiding the bar and showing world UI again.
            if (m_TopPanelID < 0)
            {
                TMonoSingleton<AudioMgr>.S.isMusicEnable = true;
                TSingleton<EventSystem>.S.Send(EventID.OnLotteryTagClose, (int)UIID.FlipGamePanel);
                TSingleton<EventSystem>.S.Send(EventID.OnLotteryTagClose, (int)UIID.WheelPanel);
                HideSubElements("TopPanel_Coins");
                HideSubElements("TopPanel_BottomInfo");
                WorldUIPanel.S.customVisibleFlag = true;

                // During play the gaming banner comes back; otherwise an interstitial may be
                // shown.
                if (TMonoSingleton<GameplayMgr>.S.isPlaying)
                {
                    TSingleton<AdsMgr>.S.ShowBannerAd("GamingBanner");
                }
                else
                {
                    PlayFlipInter();
                }
            }
            else
            {
                // A sub-panel is open: it is told to go back, and the next Back leaves lottery
                // mode.
                TSingleton<EventSystem>.S.Send(EventID.OnTopBack, m_TopPanelID);
                m_TopPanelID = -1;
            }
        }

        private void PlayFlipInter()
        {
            // The ad is skipped in no-ads mode or when the roll is below 3.
            int roll = RandomHelper.Range(0, 10);
            if (TSingleton<AdsMgr>.S.isNoAdsMode || roll < 3)
                return;
            AdDisplayer.Builder().SetPlacementID("MainInter").Show("CancelLotteryInter");
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            // The back key always runs the same path as the Back button and blocks further
            // handling.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        void OnClickRedeem()
        {       
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            // Recording the id makes the next Back close the redeem panel instead of leaving
            // lottery mode.
            OpenDependPanel(UIID.RedeemPanel);
            HideSubElements("TopPanel_BottomInfo");
            m_TopPanelID = (int)UIID.RedeemPanel;
        }

        void OnClickWithDraw()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            // Under 10 cash the redeem-cash panel opens, otherwise the waiting panel; the
            // analytics event logs the cash amount in both cases.
            if (PlayerInfoMgr.playerCashs < 10)
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.RedeemCashPanel, null);
            else
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.NetWaitingPanel, null);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Withdraw", PlayerInfoMgr.playerCashs.ToString());
        }

        private void OnTagToggleSpin(bool isOn)
        {
            if (isOn)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

                // Closes the card panel (id 26) before the wheel opens; the card tab does the
                // reverse with 10.
                TSingleton<EventSystem>.S.Send(EventID.OnLotteryTagClose, (int)UIID.FlipGamePanel);
                OpenDependPanel(UIID.WheelPanel, -2);

                ToggleCD();
                
                // Remembered so the next OnTopLottery without a tab index returns to the wheel.
                m_ToggleId = UIID.WheelPanel;
            }
        }

        private void OnTagToggleCard(bool isOn)
        {
            if (isOn)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

                TSingleton<EventSystem>.S.Send(EventID.OnLotteryTagClose, (int)UIID.WheelPanel);
                OpenDependPanel(UIID.FlipGamePanel, -2);

                ToggleCD();

                // Remembered so the next OnTopLottery without a tab index returns to the card
                // game.
                m_ToggleId = UIID.FlipGamePanel;
            }
        }

        void ToggleCD()
        {
            // The toggles stay locked for 0.4 s after a switch, so another tab change cannot start
            // while the panels swap.
            if (m_ToggleTags == null) return;

            SetToggleState(false);
            this.CallWithDelay(() =>
            {
                SetToggleState(true);
            }, 0.4f);
        }

        void SetToggleState(bool state)
        {
            // Only the Toggle component is turned off, so the tabs stay visible but ignore input.
            m_ToggleTags.ForEach((p)=> {
                p.enabled = state;
            });
        }

        /// <summary>
        /// WheelPanel sends this from EnableBtn with false when a spin starts and true when it
        /// ends, locking the tabs and Back during the spin.
        /// </summary>
        void OnBottomToggleLock(int key, params object[] args)
        {
            if(args != null && args.Length > 0)
            {
                bool state = (bool)args[0];
                SetToggleState(state);
                m_BtnBack.interactable = state;
            }
        }

        void UpdateGiftTime(int key, params object[] para)
        {
            // Hours are not wrapped at 24: 3725 s gives "01:02:05" and 90000 s gives "25:00:00".
            // Zero or less shows "Daily" instead.
            int leftSec = TSingleton<GiftBoxMgr>.S.LeftTimeSec;

            int totalHour = leftSec / (60 * 60);
            int totalMin = leftSec % (60 * 60) / 60;
            int totalSec = leftSec % (60 * 60) % 60;
            m_TxtLeftGiftTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", totalHour, totalMin, totalSec);

            if(leftSec <= 0)
            {
                m_TxtLeftGiftTime.text = "Daily";
            }
        }

        void GetGiftReward(int key, params object[] para)
        {
            // The gift button shows only when a gift is left and IsAfNonOrganic is true.
            m_BtnGift.gameObject.SetActive(TSingleton<GiftBoxMgr>.S.IsGiftLeft() && GameExtensions.IsAfNonOrganic());
        }
    }
}
