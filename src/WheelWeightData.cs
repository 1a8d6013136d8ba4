/*
 * Hit count for one wheel reward id, kept in WheelData's list.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class WheelWeightData : DataDirtyHandler
    {
        public int id;
        public int rewardCount;
    }
}
