/*
 * Weekly sign-in panel with a fixed set of reward slots. Each slot is bound to this panel once in
 * OnUIInit. On every open, each slot gets the shared loader and is made clickable only if its
 * index equals the sign system's signAbleIndex, so at most one slot can be claimed. Closing hides
 * the panel with its animation, then closes the mask panel and the panel itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SignPanel : AbstractAnimPanel
	{
		[SerializeField] Button m_CloseBtn;
		[SerializeField] SignRewardPrefeb[] m_Signs;

		ResLoader m_Loader;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_CloseBtn.onClick.AddListener(OnClickClose);
			m_Loader = ResLoader.Allocate("SignPanel");
			for (int i = 0; i < m_Signs.Length; i++)
			{
				m_Signs[i].Init(this);
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			for (int i = 0; i < m_Signs.Length; i++)
			{
				m_Signs[i].SetData(m_Loader);
				// Example: with signAbleIndex 2, only the third slot's button is enabled; an index
				// outside the array leaves every slot disabled.
				m_Signs[i].BgButton.interactable = i == TSingleton<SignSystem>.S.weekSignState.signAbleIndex;
			}
		}

		protected override void BeforDestroy()
		{
			base.BeforDestroy();
			m_CloseBtn.onClick.RemoveAllListeners();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			this.CloseDependPanel<EngineUI>(EngineUI.MaskPanel);

			CloseSelfPanel();
		}

		void OnClickClose()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
		}
	}
}
