/*
 * Settings dialog that mirrors the audio manager's music and sound flags in two toggles and writes
 * any change back; it also has buttons to close and to share a link. OnOpen attaches the listeners
 * and OnClose removes every one of them, so each opening wires one handler per control. The panel
 * hides from its close buttons, from the back key, or from an OnManagedBack event naming its uiID.
 * It closes once the hide animation finishes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SettingPanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnCloseMask;
		[SerializeField] private Button m_BtnClose;
		[SerializeField] private Toggle m_ToggleBGM;
		[SerializeField] private Toggle m_ToggleSound;
		[SerializeField] private Toggle m_ToggleNotify;
		[SerializeField] private Button m_BtnSupport;
		[SerializeField] private Button m_BtnShare;
		[SerializeField] private Button m_BtnCheat;
		[SerializeField] private Button m_BtnLogin;
		[SerializeField] private Button m_BtnPortrait;
		[SerializeField] private Image m_ImgTest;
		[SerializeField] private Text m_TxtDesc;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();
		}

		protected override void OnOpen ()
		{
			base.OnOpen ();

			this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			// The toggles are set before their listeners are attached, so syncing them raises no
			// onValueChanged and plays no click sound on open.
			m_ToggleBGM.isOn = AudioMgr.S.isMusicEnable;
			m_ToggleSound.isOn = AudioMgr.S.isSoundEnable;

			m_BtnCloseMask.onClick.AddListener(OnClickClose);
			m_BtnClose.onClick.AddListener (OnClickClose);
			m_ToggleBGM.onValueChanged.AddListener (OnToggleBGM);
			m_ToggleSound.onValueChanged.AddListener (OnToggleSound);
			m_ToggleNotify.onValueChanged.AddListener (OnToggleNotify);
			m_BtnShare.onClick.AddListener (OnClickShare);
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			// Registered on each panel open; the handler acts only when the event's first
			// parameter matches this panel's uiID.
			RegisterEvent<EventID>(EventID.OnManagedBack, OnBack);
		}

		protected override void OnClose ()
		{
			// Clears exactly the controls wired in OnOpen, so the next opening does not add a
			// second handler to each.
			m_BtnCloseMask.onClick.RemoveAllListeners();
			m_BtnClose.onClick.RemoveAllListeners ();
			m_ToggleBGM.onValueChanged.RemoveAllListeners ();
			m_ToggleSound.onValueChanged.RemoveAllListeners ();
			m_ToggleNotify.onValueChanged.RemoveAllListeners ();
			m_BtnShare.onClick.RemoveAllListeners ();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}

		private void OnClickClose()
		{
			AudioMgr.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_CANCEL));
			HideSelfWithAnim ();
		}

		private void OnToggleBGM(bool isOn)
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			AudioMgr.S.isMusicEnable = isOn;
		}

		private void OnToggleSound(bool isOn)
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			// The click plays before the flag changes, so it plays under the sound setting that
			// was in effect before the toggle.
			AudioMgr.S.isSoundEnable = isOn;
		}

		private void OnToggleNotify(bool isOn)
		{
			// Only logs the new state; nothing is stored here.
			Log.i ("notify " + isOn);
		}

		private void OnClickShare()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);

			DataAnalysisMgr.S.CustomEvent("ShareGameLink");
			SocialMgr.S.ShareTextWithURL("Such a Game!", "Such a Funny Game! Let's play!", "https://play.google.com/store/apps/details?id=com.example.app");
		}

		private void OnBack(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				// The first parameter is parsed from its string form, so a non-numeric value
				// throws.
				int ui = int.Parse(param[0].ToString());
				if (ui == uiID)
				{
					HideSelfWithAnim();
				}
			}
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			// Unlike the close buttons, the back key hides the panel without playing the cancel
			// sound.
			HideSelfWithAnim();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}
	}
}
