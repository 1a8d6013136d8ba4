/*
 * Guide step that scrolls a list: its parameters give a node finder and a target value. On start
 * it tweens that node's ScrollRect vertically to the value over half a second.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// 滑动ScrollRect的指引
	/// </summary>
	public class ScrollMoveCommand : AbstractGuideCommand
	{
		private IUINodeFinder m_Finder;
		private float m_Val;
		
		public ScrollMoveCommand()
		{
		}

		public override void SetParam(object[] pv)
		{
			if (pv != null && pv.Length > 0)
			{
				m_Finder = pv[0] as IUINodeFinder;

				if (pv.Length > 1)
				{
					// The second parameter is parsed from its string form; without it m_Val keeps
					// its previous value.
					m_Val = Helper.String2Float(pv[1].ToString());
				}
			}
		}

		protected override void OnStart()
		{
			RectTransform node = m_Finder.FindNode(false) as RectTransform;
			if (node == null)
			{
				// A missing node or ScrollRect leaves the step running, without scrolling or
				// finishing it.
				return;
			}
			ScrollRect scrollRect = node.GetComponent<ScrollRect>();
			if (scrollRect == null)
			{
				return;
			}
			scrollRect.DoScrollVertical(m_Val, 0.5f);
		}

		protected override void OnFinish(bool forceClean)
		{
		}
	}
}
