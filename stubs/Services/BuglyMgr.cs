// Stand-in for the crash-report SDK: Init only prints.
using System;

namespace Ixberex
{
    public class BuglyMgr : TSingleton<BuglyMgr>
    {
        public void Init()
        {
            Console.WriteLine("[crash reports] init");
        }
    }
}
