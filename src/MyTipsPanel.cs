using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Opened by LongLevelBall when the gift level's balls are used up. Revive (a rewarded ad)
    /// gives Define.LEVEL_LONG_LEVEL_HEALTH balls back where the ball stopped.
    /// </summary>
    public class MyTipsPanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_TxtTips;
        [SerializeField] private Button m_BtnRevive;
        [SerializeField] private Button m_BtnClose;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnRevive.onClick.AddListener(OnClickRevive);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            m_TxtTips.text = "The balls are used up.";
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

        private void OnClickRevive()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            if (!GameExtensions.IsRewardReady("Reward0"))
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("LevelReward")
                .Show("ReviveInGiftsLevel");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (!isShowSuccess || !isRewardSuccess)
            {
                return;
            }

            // The revive point is where the ball rests; the cannon moves there now, and the point
            // is cleared so the next shot's reset does not move it back.
            EventSystem.S.Send(EventID.OnReviveInGiftsLevel);
            TSingleton<LevelMgr>.S.SupplyHealth(Define.LEVEL_LONG_LEVEL_HEALTH);

            LongLevelBall ball = Object.FindObjectOfType<LongLevelBall>();
            ball.UpdatePos(LongLevelBall.revivePoint);
            ball.ShowLife(true, false);
            LongLevelBall.revivePoint = Vector3.zero;
            HideSelfWithAnim();
        }
    }
}
