/*
 * Saved state for a gift box: how many times it was reset, when it was last reset, and whether it
 * has been initialized.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GiftData : DataDirtyHandler
    {
        public int giftCount;
        public string createTimestamp;
        public bool isInit;

        public void ResetTime()
        {
            // Each reset stamps the current timestamp and counts one more gift.
            createTimestamp = GameExtensions.GetTimeStamp();
            giftCount ++;
            SetDataDirty();
        }

        public void SetInit()
        {
            isInit = true;
            SetDataDirty();
        }
    }
}
