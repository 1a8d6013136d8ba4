/*
 * Panel that flashes a PayPal image for half a second each time it opens. The close button and the
 * back key play the hide animation, and the panel closes itself once hiding completes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RedeemCashPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Image m_Paypal;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Shown again on every open, because the delayed call below leaves it hidden.
            m_Paypal.gameObject.SetActive(true);
            // Hides the image 0.5 seconds after opening.
            GameExtensions.CallWithDelay(this, () => 
            {
                HidePay();
            }, 0.5f);
        }

        private void HidePay()
        {
            m_Paypal.gameObject.SetActive(false);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closing waits for the hide animation to finish, so the animation is not cut short.
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
