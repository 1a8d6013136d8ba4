// Stand-in for the install-attribution SDK: whether the install came through a campaign, from env AF_NON_ORGANIC (default 0).
using System;

namespace Ixberex
{
    public static class InstallAttribution
    {
        /// <summary>Read at each call: "1" means non-organic; "0" (the default, when unset) means organic.</summary>
        public static bool IsNonOrganic
        {
            get
            {
                return Environment.GetEnvironmentVariable("AF_NON_ORGANIC") == "1";
            }
        }
    }
}
