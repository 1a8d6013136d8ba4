// Stand-in for the billing SDK: every purchase is answered unpaid, so nothing is granted.
using System;
using SydaTia.Game;

namespace Ixberex
{
    public class PurchaseMgr : TSingleton<PurchaseMgr>
    {
        public void DoPurchase(TDPurchase data)
        {
            Console.WriteLine("[purchase] request " + data.id);
            Console.WriteLine("[purchase] unpaid " + data.id);
        }
    }
}
