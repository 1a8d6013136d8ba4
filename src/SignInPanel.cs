/*
 * Sign-in dialog offering a social login or guest play. The login button shows a waiting panel and
 * prompts the social adapter. The login event registered in OnOpen then closes the waiting panel
 * and hides this one. Guest play sends OnLoginGuest and hides at once. Both choices log an
 * analytics event.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SignInPanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnFBLogin;
		[SerializeField] private Button m_BtnGuest;
		[SerializeField] private Button m_BtnClose;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();
			m_BtnFBLogin.onClick.AddListener(OnClickLogin);
			m_BtnGuest.onClick.AddListener(OnClickGuest);
			m_BtnClose.onClick.AddListener(OnClickClose);
		}

		protected override void OnOpen ()
		{
			base.OnOpen ();

			RegisterEvent<SDKEventID>(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
		}

		protected override void OnClose ()
		{
			base.OnClose ();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}

		private void OnClickClose ()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim ();
		}

		private void OnClickLogin ()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			UIMgr.S.OpenPanel<UIID>(UIID.NetWaitingPanel);
			FacebookSocialAdapter.S.PromptForLogin();

			DataAnalysisMgr.S.CustomEvent("RedeemLogin", "Facebook");
		}

		private void OnFBLoginEvent(int key, params object[] args)
		{
			// The waiting panel is closed before the argument check, so it goes away even when the
			// event carries no arguments.
			UIMgr.S.ClosePanelAsUIID<UIID>(UIID.NetWaitingPanel);

			if (args == null || args.Length <= 0)
			{
				return;
			}

			// The cast requires the first argument to be a boxed bool; the panel hides whether
			// login succeeded or failed.
			bool result = (bool)args[0];
			HideSelfWithAnim();
		}

		private void OnClickGuest()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			EventSystem.S.Send(EventID.OnLoginGuest);

			DataAnalysisMgr.S.CustomEvent("RedeemLogin", "Guest");

			HideSelfWithAnim();
		}
	}
}
