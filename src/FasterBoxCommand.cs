/*
 * A guide command whose parameter setup, start and finish steps all do nothing.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class FasterBoxCommand : AbstractGuideCommand
	{
		public FasterBoxCommand()
		{
		}

		public override void SetParam(object[] pv)
		{
			
		}

		protected override void OnStart()
		{
		}

		protected override void OnFinish(bool forceClean)
		{
		}
	}
}
