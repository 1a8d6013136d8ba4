// Stand-in for the billing SDK: every purchase is answered unpaid, so nothing is granted (only a test may set testPaid).
using System;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    public class PurchaseMgr : TSingleton<PurchaseMgr>
    {
        /// <summary>
        /// Set only by a test: purchases then answer paid (EventID.OnItemPurchased with the product id). Cleared by Engine.Reset.
        /// </summary>
        public static bool testPaid;

        static PurchaseMgr()
        {
            Engine.onReset += () => testPaid = false;
        }

        public void DoPurchase(TDPurchase data)
        {
            string id = data == null ? string.Empty : data.id;
            Console.WriteLine("[purchase] request " + id);
            if (!testPaid)
            {
                Console.WriteLine("[purchase] unpaid " + id);
                return;
            }
            Console.WriteLine("[purchase] paid " + id);
            EventSystem.S.Send(EventID.OnItemPurchased, id);
        }
    }
}
