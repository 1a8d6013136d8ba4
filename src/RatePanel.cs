using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Asks for a rating once grade 3 is reached; rating is remembered in PlayerPrefs "HasRate",
    /// so it is asked until rated.
    /// </summary>
    public class RatePanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnRate;
        [SerializeField] private Button m_BtnClose;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnRate.onClick.AddListener(OnClickRate);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel(EngineUI.MaskPanel);
        }

        private void OnClickRate()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            PlayerPrefs.SetInt("HasRate", 1);
            PlayerPrefs.Save();
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            CloseSelfPanel();
        }
    }
}
