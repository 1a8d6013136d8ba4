// Stand-in for the third-party SDK starter: Init only prints.
using System;

namespace Ixberex
{
    public class SDKMgr : TSingleton<SDKMgr>
    {
        public void Init()
        {
            Console.WriteLine("[sdk] init");
        }
    }
}
