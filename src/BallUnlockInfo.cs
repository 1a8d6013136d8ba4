/*
 * Unlock progress for one ball, counting rewards toward rewardNeed and stored in BallData's list.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class BallUnlockInfo : DataDirtyHandler
    {
        public int id;
        public bool unlock;
        public int rewardCount;
        public int rewardNeed = 3;
        public bool isHidden;
    }
}
