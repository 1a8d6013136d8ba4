/*
 * One day slot in the sign-in panel. The owning panel calls Init to attach itself and SetData on
 * each open. Pressing the slot's button records the sign with the sign system, disables the button
 * and asks the owning panel to hide.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SignRewardPrefeb : MonoBehaviour
	{
		[SerializeField] Image m_BgImage;
		[SerializeField] Image m_BottomImage;
		[SerializeField] Text m_DayText;
		[SerializeField] Button m_GetButton;
		[SerializeField] Image m_MaskImage;
		[SerializeField] SpriteRenderer m_CatImage;

		[SerializeField] Image[] m_RewardImage;
		[SerializeField] Text[] m_RewardText;

		ResLoader m_Loader;
		AbstractAnimPanel m_Panel;

		/// <summary>
		/// Exposed so the panel can enable only the button for the claimable day.
		/// </summary>
		public Button BgButton { get { return m_GetButton; } }
		void Start()
		{
			m_GetButton.onClick.AddListener(OnClickGet);
		}

		void OnClickGet()
		{
			// Init must have run before this, since m_Panel is used right after signing.
			TSingleton<SignSystem>.S.weekSignState.Sign();
			m_GetButton.interactable = false;
			m_Panel.HideSelfWithAnim();
		}

		public void Init(SignPanel panel)
		{
			m_Panel = panel;
		}

		public void SetData(ResLoader loader)
		{
			m_Loader = loader;
			UpdateUI();
		}
		void UpdateUI()
		{
			// When signing is allowed, the day is the claimable index; otherwise it is the day
			// after the last signed one, e.g. lastSignIndex 3 gives 4.
			int currentDay = 0;
			if (TSingleton<SignSystem>.S.weekSignState.isSignAble)
			{
				currentDay = TSingleton<SignSystem>.S.weekSignState.signAbleIndex;
			}
			else
			{
				currentDay = TSingleton<SignSystem>.S.weekSignState.lastSignIndex + 1;
			}
		}
	}
}
