/*
 * Drives the in-level HUD: level numbers and progress toggles, the wheel button with its chance
 * count, and a sliding settings group with sound, vibration and share. It also fades a hint out on
 * the first touch and enables a tips button that shows a guide line after a rewarded ad. Level and
 * wheel events are handled while the panel is open, EasyTouch touch start is hooked from
 * OnPanelOpen to OnClose, and the tips button's state is polled every frame. Back leaves the level
 * for the main panel, first restoring classic mode when a reward level is running.
 */
using System;

using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    public class GamingPanel : AbstractAnimPanel
    {
        [SerializeField] private TopStatsGroup m_TopStats;
        [SerializeField] private Text m_TxtCombo;
        [SerializeField] private Text m_TxtHint;
        [SerializeField] private Text m_TxtCurLvl;
        [SerializeField] private Text m_TxtNextLvl;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Button m_BtnSetting;
        [SerializeField] private Transform m_TrsSettingGroup;
        [SerializeField] private Text m_TxtChance;
        [SerializeField] private Button m_BtnWheel;
        [SerializeField] private Button m_BtnNoAds;
        [SerializeField] private Toggle[] m_TogglesProgress;
        [SerializeField] private Toggle m_ToggleSound;
        [SerializeField] private Toggle m_ToggleVibrate;
        [SerializeField] private Button m_BtnShare;
        [SerializeField] private Button m_BtnTips;
        [SerializeField] private GameObject m_LevelInfoGroup;

        [SerializeField] private SkeletonGraphic m_SkeleKey;

        /// <summary>
        /// True while the settings group is slid into view. The toggle and share handlers ignore
        /// input while it is false.
        /// </summary>
        private bool m_ShowGroup;
        /// <summary>
        /// Shown position of the settings group, replaced in OnUIInit by its laid-out position. The
        /// hidden position is this value plus m_GroupDis.
        /// </summary>
        private float m_InitGroupPosY = 30;
        private float m_GroupDis = 360;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            if (null != m_TxtCombo)
            {
                m_TxtCombo.gameObject.SetActive(false);
            }
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnWheel.onClick.AddListener(OnClickWheel);
            m_BtnNoAds.onClick.AddListener(OnClickPurchase);
            m_BtnSetting.onClick.AddListener(OnClickSetting);
            m_BtnShare.onClick.AddListener(OnClickShare);
            m_BtnTips.onClick.AddListener(OnClickTip);
            m_ToggleSound.onValueChanged.AddListener(OnToggleSound);
            m_ToggleVibrate.onValueChanged.AddListener(OnToggleVibrate);

            // Captures the laid-out position as the shown position before any tween moves the
            // group.
            m_InitGroupPosY = m_TrsSettingGroup.localPosition.y;

            // Top stats use the same IsAfNonOrganic test that decides whether the wheel button is
            // shown.
            m_TopStats.gameObject.SetActive(GameExtensions.IsAfNonOrganic());
            m_TopStats.OnInit(this);
            m_BtnNoAds.gameObject.SetActive(false);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // m_ShowGroup is cleared before the toggles are set, so their change callbacks return
            // early instead of playing a click or rewriting the settings.
            m_ShowGroup = false;
            // The group starts hidden, m_GroupDis above its shown position.
            m_TrsSettingGroup.localPosition = new Vector3(m_TrsSettingGroup.localPosition.x, m_InitGroupPosY + m_GroupDis, m_TrsSettingGroup.localPosition.z);
            m_ToggleSound.isOn = AudioMgr.S.isSoundEnable;
            // Vibration counts as on when BuzzState has never been saved.
            m_ToggleVibrate.isOn = PlayerPrefs.GetInt("BuzzState", 1) > 0;

            // Paired with the removal in OnClose.
            EasyTouch.On_TouchStart += OnTouchStart;

            this.RegisterEvent(EventID.OnLevelComplete, UpdateLevel);
            this.RegisterEvent(EventID.OnWheelPlay, UpdateWheel);
            this.RegisterEvent(EventID.OnPassLevel, ShowHooray);
            this.RegisterEvent(EventID.WheelChanceChanged, OnWheelChanceChanged);

            // Fills the level text, progress and wheel state at once instead of waiting for the
            // first event.
            UpdateLevel(0, new object[0]);
            m_TopStats.OnOpen();
            m_TxtHint.DOFade(1, 0.1f);

            if (WorldUIPanel.S != null && DataClassHandler<GameData>.data.levelData.GetCurGrade(0) < 1)
            {
                WorldUIPanel.S.SetGuide(null);
            }
            AdsMgr.S.ShowBannerAd("GamingBanner");
        }

        protected override void OnClose()
        {
            base.OnClose();

            m_TopStats.OnClose();

            EasyTouch.On_TouchStart -= OnTouchStart;
        }

        protected override void OnPanelShowBegin()
        {
            base.OnPanelShowBegin();
            // 根据是否是模式进行隐藏
            bool show = TSingleton<LevelMgr>.S.levelMode == LevelMode.Classic;
            m_LevelInfoGroup.SetActive(show);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void Update()
        {
            if (null != m_BtnTips) 
            {
                // Checked every frame because ad readiness, the guide info and the ball state can
                // change without any event reaching this panel.
                m_BtnTips.interactable = GameExtensions.IsRewardReady("Reward0") && 
                    TSingleton<LevelMgr>.S.GuideInfo != null && 
                    TSingleton<LevelMgr>.S.BallState == BallBase.BallStateEnum.Idle;
            }
        }

        private void UpdateLevel(int key, params object[] param)
        {
            m_TxtCurLvl.text = DataClassHandler<GameData>.data.levelData.GetCurGrade().ToString();
            m_TxtNextLvl.text = (DataClassHandler<GameData>.data.levelData.GetCurGrade() + 1).ToString();

            m_TxtHint.DOKill();
            m_TxtHint.DOFade(1, 0.1f);

            // The first levelProgress toggles are switched on. With five toggles and progress 2,
            // toggles 0 and 1 are on and 2 to 4 are off.
            for (int i = 0; i < m_TogglesProgress.Length; ++i) 
            {
                if (i < TSingleton<LevelMgr>.S.levelProgress)
                {
                    m_TogglesProgress[i].isOn = true;
                }
                else
                {
                    m_TogglesProgress[i].isOn = false;
                }
            }

            UpdateWheel(0, new object[] { });
        }

        private void UpdateWheel(int key, params object[] param)
        {
            var isWheelOpen = GameExtensions.IsAfNonOrganic();
            m_BtnWheel.gameObject.SetActive(isWheelOpen);
            // The chance count is refreshed only while the button is shown.
            if (m_BtnWheel.gameObject.activeSelf)
            {
                m_TxtChance.text = string.Format("x{0}", DataClassHandler<GameData>.data.wheelData.chance.ToString());
            }
        }

        private void ShowHooray(int key, params object[] param)
        {
            AudioMgr.S.PlaySound("Effect_Levelup");
            int animIndex = RandomHelper.Range(0, Define.COMBO_ANIM_ARRAY.Length);
            m_TxtCombo.text = Define.COMBO_ANIM_ARRAY[animIndex];
            m_TxtCombo.transform.localScale = Vector3.zero;
            m_TxtCombo.gameObject.SetActive(true);
            m_TxtCombo.transform.DOKill();
            // Random tilt of up to 15 degrees either way around the x axis.
            m_TxtCombo.transform.localEulerAngles = new Vector3(RandomHelper.Range(-15f, 15f), 0, 0);
            m_TxtCombo.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic);
            // After a one-second shake the text shrinks back to zero scale. The object stays
            // active but can no longer be seen.
            m_TxtCombo.transform.DOShakePosition(1, 2, 10, 90).OnComplete(() =>
            {
                m_TxtCombo.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBounce);
            });
        }

        private void OnWheelChanceChanged(int key, params object[] param)
        {
            UpdateWheel(0, new object[] { });
        }

        private void OnTouchStart(Gesture ges)
        {
            // Any touch fades the hint out and hides the world guide. UpdateLevel fades the hint
            // back in.
            if (null != m_TxtHint) 
            {
                m_TxtHint.DOKill();
                m_TxtHint.DOFade(0, 0.5f);
            }
            WorldUIPanel.S.HideGuide();
        }

        public void OnClickBack()
        {
            // A reward level is undone first: the revive point is cleared, classic mode and full
            // ball life are restored, and any open popup is closed.
            if (TSingleton<LevelMgr>.S.levelMode == LevelMode.Reward)
            {
                LongLevelBall.revivePoint = Vector3.zero;

                TSingleton<LevelMgr>.S.levelMode = LevelMode.Classic;

                TSingleton<LevelMgr>.S.CleanLevel();
                EventSystem.S.Send(EventID.OnRewardLevelComplete);
                TSingleton<LevelMgr>.S.SetBallLife(Define.LEVEL_HEALTH);
                AbstractPanel panel = UIMgr.S.FindPanel(UIID.PopupPanel);
                if (null != panel) 
                {
                    panel.CloseSelfPanel();
                }
            }

            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            UIMgr.S.OpenPanel(UIID.MainPanel);
            HideSelfWithAnim();
            // CleanLevel runs here for both modes, after the main panel has been opened.
            TSingleton<LevelMgr>.S.CleanLevel();
            EventSystem.S.Send(EventID.OnBack);
            AdsMgr.S.HideBannerAd("GamingBanner");
        }

        private void OnClickSetting()
        {
            if (!m_ShowGroup)
            {
                // DOKill lets a tap reverse a slide that is still moving.
                m_TrsSettingGroup.DOKill();
                m_TrsSettingGroup.DOLocalMoveY(m_InitGroupPosY, 0.4f).SetEase(Ease.OutBack);
                m_ShowGroup = true;
            }
            else
            {
                m_TrsSettingGroup.DOKill();
                m_TrsSettingGroup.DOLocalMoveY(m_InitGroupPosY + m_GroupDis, 0.4f).SetEase(Ease.InBack);
                m_ShowGroup = false;
            }
        }

        private void OnClickWheel()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            UIMgr.S.OpenTopPanel(UIID.TopPanel);
            EventSystem.S.Send(EventID.OnTopLottery);
        }

        private void OnClickPurchase()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // Buys product p1 and does nothing when the table has no such entry. The button itself
            // is hidden in OnUIInit.
            TDPurchase pData = TDPurchaseTable.GetData("p1");
            if (pData != null)
            {
                PurchaseMgr.S.DoPurchase(pData);
            }
        }

        private void OnToggleSound(bool isOn)
        {
            if (!m_ShowGroup)
            {
                return;
            }
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // One toggle drives both music and sound effects.
            AudioMgr.S.isMusicEnable = isOn;
            AudioMgr.S.isSoundEnable = isOn;
        }

        private void OnToggleVibrate(bool isOn)
        {
            if (!m_ShowGroup)
            {
                return;
            }
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            PlayerPrefs.SetInt("BuzzState", isOn ? 1 : 0);
        }

        private void OnClickShare()
        {
            if (!m_ShowGroup)
            {
                return;
            }
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            GameExtensions.ShareGame();
        }

        private void OnClickTip()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("LevelReward").Show("ShowTips");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // The guide line is shown only for a fully watched, rewarded ad.
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<LevelMgr>.S.ShowGuideLine();
            }
        }
    }
}
