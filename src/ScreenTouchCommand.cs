/*
 * Guide step that finishes on the next screen touch: it subscribes to EasyTouch's touch-start
 * event on start and unsubscribes on finish.
 */
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class ScreenTouchCommand : AbstractGuideCommand
	{
		public ScreenTouchCommand()
		{
		}

		public override void SetParam(object[] pv)
		{
		}

		protected override void OnStart()
		{
			HedgehogTeam.EasyTouch.EasyTouch.On_TouchStart += OnTouchStart;
		}

		protected override void OnFinish(bool forceClean)
		{
			HedgehogTeam.EasyTouch.EasyTouch.On_TouchStart -= OnTouchStart;
		}

		void OnTouchStart(HedgehogTeam.EasyTouch.Gesture ges)
		{
			FinishStep();
		}
	}
}
