/*
 * On awake, registers the default button sound with the shared ResHolder, then loads queued
 * resources synchronously.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class CommonResModule : AbstractModule
	{
		protected override void OnComAwake()
		{
			HolderCommondAudio();
			
			TSingleton<ResHolder>.S.loader.LoadSync();
		}

		private void HolderCommondAudio()
		{
			TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
		}
	}
}
