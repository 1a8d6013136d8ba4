/*
 * Opens the wheel reward panel with amount divided by 100, so 250 arrives as 2.5.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class DollarHandler : IBaseHandler
    {
        public void handler(int amount, params object[] param)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.WheelRewardPanel, null, 0, amount / 100f);
        }
    }
}
