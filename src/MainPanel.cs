using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Main screen: play, settings, shop, weekly sign-in, and the gift level once it opens.
    /// </summary>
    public class MainPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnPlay;
        [SerializeField] private Button m_BtnSetting;
        [SerializeField] private Button m_BtnShop;
        [SerializeField] private Button m_BtnSign;
        [SerializeField] private Button m_BtnRewardLevel;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnPlay.onClick.AddListener(OnClickPlay);
            m_BtnSetting.onClick.AddListener(() => OpenPopup(UIID.SettingPanel));
            m_BtnShop.onClick.AddListener(() => OpenPopup(UIID.ShopPanel));
            m_BtnSign.onClick.AddListener(() => OpenPopup(UIID.SignPanel));
            m_BtnRewardLevel.onClick.AddListener(OnClickRewardLevel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // The gift level is offered from grade 5 until it has been entered once.
            m_BtnRewardLevel.gameObject.SetActive(DataClassHandler<GameData>.data.IsOpenRewardLevel());
        }

        /// <summary>
        /// The back key that the panels above passed on is handed to the top one as OnManagedBack
        /// with its id (ShopPanel and SettingPanel close on it).
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            IList<AbstractPanel> panels = UIMgr.S.openPanels;
            AbstractPanel top = panels[panels.Count - 1];
            if (top == this)
            {
                return BackKeyCodeResult.NONE;
            }
            EventSystem.S.Send(EventID.OnManagedBack, top.uiID);
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OpenPopup(UIID uiID)
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            UIMgr.S.OpenTopPanel(uiID);
        }

        private void OnClickPlay()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // Closed at once, so the level's panels are the only ones shown.
            CloseSelfPanel();
            GameplayMgr.S.StartClassic();
        }

        private void OnClickRewardLevel()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            CloseSelfPanel();
            GameplayMgr.S.StartRewardLevel();
        }
    }
}
