/*
 * Offers extra flips when a flip round runs out. FlipGamePanel opens it and passes itself as the
 * first argument, which is kept in m_Panel. Watching a rewarded ad to the end calls AddFlipChance,
 * while Continue makes the game panel reveal every card; either way the popup then closes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FlipVideoPopPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnAD;
        [SerializeField] private Button m_BtnContinue;

        private FlipGamePanel m_Panel;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnAD.onClick.AddListener(OnClickAD);
            m_BtnContinue.onClick.AddListener(OnClickContine);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Without arguments, m_Panel keeps whatever it held before.
            if (args == null || args.Length <= 0)
            {
                return;
            }
            m_Panel = (FlipGamePanel)args[0];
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

        private void OnClickAD() 
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("LevelReward").Show("FlipAgain");
            }
            else 
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
            }
        }
        private void OnClickContine() 
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            m_Panel.ShowAllReward();
            HideSelfWithAnim();
        }

        protected void OnAdFinishedEvent(bool show, bool reward, string rewardID)
        {
            // A skipped or failed ad leaves the popup open so the player can retry or continue.
            if (show && reward)
            {
                m_Panel.AddFlipChance();
                HideSelfWithAnim();
            }
        }

    }
}
