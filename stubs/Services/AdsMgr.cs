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
        /// ADS_READY read at each call: "0" or "false" means no ad is loaded, anything else (or unset) means one is.
        /// </summary>
        public static bool isAnyAdReady
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("ADS_READY");
                if (string.IsNullOrEmpty(value))
                {
                    return true;
                }
                value = value.Trim();
                return value != "0" && !value.Equals("false", StringComparison.OrdinalIgnoreCase);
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
