// Stand-in for the ads SDK's ad request: prints the ad and answers about a second later, as a real ad closing would.
using System;

namespace Ixberex
{
    public class AdDisplayer
    {
        private Action<bool, bool, string> m_OnResult;
        private string m_PlacementID;

        public static AdDisplayer Builder()
        {
            return new AdDisplayer();
        }

        /// <summary>
        /// The answer: (isShowSuccess, isRewardSuccess, placement id).
        /// </summary>
        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback)
        {
            m_OnResult = callback;
            return this;
        }

        public AdDisplayer SetForceShow(bool force)
        {
            return this;
        }

        public AdDisplayer SetPlacementID(string placementID)
        {
            m_PlacementID = placementID;
            return this;
        }

        /// <summary>
        /// Prints `[ads] show PLACEMENT (TAG)`; one second (scaled time) later the callback gets shown and rewarded
        /// when an ad was ready at the call, else not shown and not rewarded.
        /// </summary>
        public void Show(string tag)
        {
            Console.WriteLine("[ads] show " + m_PlacementID + " (" + tag + ")");
            if (m_OnResult == null)
            {
                return;
            }
            bool ready = AdsMgr.isAnyAdReady;
            Action<bool, bool, string> callback = m_OnResult;
            string placement = m_PlacementID;
            Timer.S.Post2Scale(id => callback(ready, ready, placement), 1f);
        }
    }
}
