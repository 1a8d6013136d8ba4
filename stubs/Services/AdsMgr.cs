// Stand-in for the ads SDK manager: banners print a line; ad readiness comes from env ADS_READY (default 1).
using System;

namespace Ixberex
{
    public class AdsMgr : TSingleton<AdsMgr>
    {
        private class AdUnit : IAdInterface
        {
            public bool isAdReady
            {
                get { return isAnyAdReady; }
            }
        }

        private static readonly IAdInterface s_Unit = new AdUnit();

        /// <summary>
        /// ADS_READY read at each call: "0" means no ad is loaded; "1" (the default, when unset) means one is.
        /// </summary>
        public static bool isAnyAdReady
        {
            get
            {
                return Environment.GetEnvironmentVariable("ADS_READY") != "0";
            }
        }

        public bool isNoAdsMode
        {
            get { return false; }
        }

        public void Init()
        {
            Console.WriteLine("[ads] init");
        }

        public void ShowBannerAd(string placement)
        {
            Console.WriteLine("[ads] banner show " + placement);
        }

        public void HideBannerAd(string placement)
        {
            Console.WriteLine("[ads] banner hide " + placement);
        }

        public IAdInterface GetAdInterface(string name)
        {
            return s_Unit;
        }
    }
}
