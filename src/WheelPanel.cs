/*
 * Lottery wheel: OnUIInit builds one slice per TDWheelTable row, and each spin turns the
 * background to a reward picked by WheelMgr, then pays it through a handler named in that row. A
 * spin is paid with a free chance, a rewarded ad or gems. EnableBtn(false) locks the panel's
 * buttons and sends OnBottomToggleLock so the top bar locks its tabs and Back until the spin ends.
 * An OnLotteryTagClose carrying this panel's id hides it, and the panel closes itself when the
 * hide animation completes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class WheelPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image m_ImgSpin;

        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Button m_BtnDraw;

        [SerializeField]
        private Button m_BtnTokenStart;

        [SerializeField]
        private Text m_TxtDraw;

        [SerializeField]
        private Text m_TxtTokenCost;

        [SerializeField]
        private GameObject m_ObjWheelBase;

        [SerializeField]
        private Transform m_WheelParent;

        [SerializeField]
        private Transform m_BgTrans;

        [SerializeField]
        private Transform m_TargetFly;

        [SerializeField]
        private Image m_ImgFlyTickets;

        [SerializeField]
        private Text m_TxtDes;

        /// <summary>
        /// The default is replaced in OnUIInit by the table's row count.
        /// </summary>
        private int m_RewardCount = 8;

        /// <summary>
        /// Rotation added to both slice placement and spin target; 22.5 is half a slice when there
        /// are 8 slices.
        /// </summary>
        private float m_Offect = 22.5f;

        /// <summary>
        /// True while spinning; it blocks closing and stops Update from re-enabling the draw
        /// button.
        /// </summary>
        bool m_IsWheel = false;
        
        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_RewardCount = TDWheelTable.count;

            InitWheelBg();

            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnDraw.onClick.AddListener(OnClickDraw);
            m_BtnTokenStart.onClick.AddListener(OnClickTokenStart);

            m_TxtTokenCost.text = string.Format("{0} Coins", Define.WHEEL_GAME_COST);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_ImgFlyTickets.enabled = false;
            OpenDependPanel(EngineUI.MaskPanel);

            this.RegisterEvent(EventID.OnLotteryTagClose, OnLotteryTagChange);
            TSingleton<EventSystem>.S.Send(EventID.OnBottomInfoShow, true);

            EnableBtn(true);

            // Refreshes the draw label for the current free-chance count.
            CheckSpinFree();
        }

        void CheckSpinFree()
        {
            if(DataClassHandler<GameData>.data.wheelData.chance > 0)
            {
                // With free chances the button reads "Free xN" instead of showing the spin image.
                m_TxtDraw.text = string.Format("Free x{0}", DataClassHandler<GameData>.data.wheelData.chance);
                m_TxtDraw.gameObject.SetActive(true);
                m_ImgSpin.gameObject.SetActive(false);
            }
            else
            {
                m_TxtDraw.gameObject.SetActive(false);
                m_ImgSpin.gameObject.SetActive(true);
            }
        }

        void OnLotteryTagChange(int key, params object[] param)
        {
            if (param != null && param.Length > 0)
            {
                // The param is a UI id; only a matching id closes this panel, which lets one event
                // name close either tab.
                int uiID = int.Parse(param[0].ToString());
                if (uiID == this.uiID)
                {
                    OnClickClose();
                }
            }
        }

        [System.Obsolete]
        void FylTickets(int key, params object[] param)
        {
        }

        private void Update()
        {
            if (!m_IsWheel)
            {
                // While idle, the draw button is enabled when the "Reward0" ad is ready or a free
                // chance remains.
                m_BtnDraw.interactable = GameExtensions.IsRewardReady("Reward0") || DataClassHandler<GameData>.data.wheelData.chance > 0;
            }
        }

        protected override void OnPanelHideBegin()
        {
            base.OnPanelHideBegin();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // The panel closes itself only after the hide animation has finished.
            CloseSelfPanel();
        }

        void OnClickClose()
        {
            if (m_IsWheel) return;

            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            HideSelfWithAnim();
        }

        void OnClickDraw()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            // AddChance(-1) returning true spends a free chance and spins at once; otherwise a
            // forced rewarded ad is shown and the spin waits for its callback.
            if (DataClassHandler<GameData>.data.wheelData.AddChance(-1))
            {
                CheckWheel();
            }
            else
            {
                AdDisplayer.Builder()              
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("LevelReward").Show("WheelPanel");
            }
        }

        void OnClickTokenStart()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            // If the gems cannot be spent, nothing happens. On success the top bar is told to
            // refresh its coin text.
            if (PlayerInfoMgr.AddGems(-Define.WHEEL_GAME_COST))
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("WheelGame", "Token");
                CheckWheel();

                TSingleton<EventSystem>.S.Send(EventID.OnTopInfoUpdate);
            }         
        }

        void CheckWheel()
        {
            Wheel();
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("StartWheel");
            TSingleton<EventSystem>.S.Send(EventID.OnWheelPlay);

            // Runs after the spin starts so the label reflects a free chance just spent.
            CheckSpinFree();
        }

        void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if(isShowSuccess && isRewardSuccess)
            {
                // The spin happens only when the ad both showed and granted its reward.
                CheckWheel();
            }
        }

        void InitWheelBg()
        {
            // With 8 rows each slice spans 45°, so slice i is turned to 45·i + 22.5°.
            float angle = 360.0f / m_RewardCount;
            for(int i = 0; i < m_RewardCount; i++)
            {
                var obj = Instantiate(m_ObjWheelBase, m_WheelParent);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle * i + m_Offect));
                obj.GetComponent<WheelObjBase>().UpdateUI(TDWheelTable.GetData(i), this);
            }
        }

        void Wheel()
        {
            EnableBtn(false);
            TMonoSingleton<AudioMgr>.S.PlaySound("Effect_wheel");
            float angle = 360f / m_RewardCount;
            int rewardId = TMonoSingleton<WheelMgr>.S.GetRandamRewardId();
            // The target is six turns minus the reward slice's placement angle, e.g. rewardId 2
            // with 8 slices gives 2160 − 90 − 22.5 = 2047.5°, reached over 4.5 s with in-out cubic
            // easing.
            m_BgTrans.DORotate(new Vector3(0, 0, 360 * 6 - rewardId * angle - m_Offect), 4.5f, RotateMode.FastBeyond360)
                .SetEase(Ease.InOutCubic)
                .OnComplete(() => {
                    TDWheel tdWheel = TDWheelTable.GetData(rewardId);
                    // The reward is paid only when the spin ends, by the handler named in that
                    // row, which receives the row's amount.
                    TSingleton<HandlerMgr>.S.GetHandlerByName(tdWheel.handlerName).handler(tdWheel.amount);
                    EnableBtn(true);
                });
        }

        void EnableBtn(bool enable)
        {
            m_IsWheel = !enable;
            m_BtnDraw.interactable = enable;
            m_BtnClose.interactable = enable;
            // The token button also needs gems at least equal to the wheel cost.
            m_BtnTokenStart.interactable = enable && PlayerInfoMgr.playerGems >= Define.WHEEL_GAME_COST;

            // The top bar gets the same flag, so its tabs and Back are locked for exactly as long
            // as these buttons.
            TSingleton<EventSystem>.S.Send(EventID.OnBottomToggleLock, enable);
        }
    }
}
