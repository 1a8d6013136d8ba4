/*
 * Shop dialog that creates a resource loader, binds a cell renderer to the grid list and registers
 * for purchase and managed-back events each time it opens. The close button plays the cancel sound
 * and hides the panel. An OnManagedBack event carrying this panel's uiID also hides it. After the
 * hide animation, the panel closes itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class ShopPanel : AbstractAnimPanel
	{
		[SerializeField] private Button m_BtnClose;
		[SerializeField] private Text m_TxtSubTitle;
		[SerializeField] private UGridListView m_ItemListView;

		private ResLoader m_Loader;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();

			// The null check keeps a single loader per panel instance if initialisation runs more
			// than once.
			if (m_Loader == null)
				m_Loader = ResLoader.Allocate("ShopLoader");

			m_BtnClose.onClick.AddListener(CloseSlef);

			m_ItemListView.SetCellRenderer(OnCellRenderer);
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			RegisterEvent<EventID>(EventID.OnItemPurchased, OnItemPurchased);
			RegisterEvent<EventID>(EventID.OnManagedBack, OnBack);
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

		private void OnCellRenderer(Transform root, int index)
		{
		}

		private void OnBack(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				// Only the first parameter is read; back events naming another panel's uiID are
				// ignored.
				int ui = int.Parse(param[0].ToString());
				if (ui == uiID)
				{
					HideSelfWithAnim();
				}
			}
		}

		private void CloseSlef()
		{
			AudioMgr.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_CANCEL));

			HideSelfWithAnim();
		}

		/// <summary>
		/// 购买回调
		/// </summary>
		private void OnItemPurchased(int key, params object[] param)
		{
		}
	}
}
