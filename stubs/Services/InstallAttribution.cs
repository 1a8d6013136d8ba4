// Stand-in for the install-attribution SDK: whether the install came through a campaign, from env AF_NON_ORGANIC (default 0).
using System;

namespace Ixberex
{
    public static class InstallAttribution
    {
        /// <summary>Read at each call: "1" or "true" means non-organic; unset or anything else means organic.</summary>
        public static bool IsNonOrganic
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("AF_NON_ORGANIC");
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }
                value = value.Trim();
                return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
