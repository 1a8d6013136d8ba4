using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The lottery's guide words, opened by TopPanel on the first visit (args[0] is the guide
    /// page; the lottery has the one page 0). OK marks the guide seen, so later visits skip it.
    /// </summary>
    public class GuideWordsPanel : AbstractAnimPanel
    {
        [SerializeField] private GuideWordItem m_GuideWordItem;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_GuideWordItem.buttonOk.onClick.AddListener(OnClickOk);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_GuideWordItem.gameObject.SetActive(true);
            m_GuideWordItem.OnShow();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        /// <summary>
        /// The back key counts as OK, so it cannot fall through to TopPanel and leave the lottery
        /// under the guide.
        /// </summary>
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickOk();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OnClickOk()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            PlayerPrefs.SetInt(Define.LOTTERY_GUIDE, 1);
            HideSelfWithAnim();
        }
    }
}
