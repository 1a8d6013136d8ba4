using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// Carries a touched gift box's reward into the queue of rewards waiting for PopupPanel.
    /// </summary>
    public class MessageCell
    {
        private static readonly List<RewardInfo> m_RewardInfos = new List<RewardInfo>();

        /// <summary>
        /// Rewards collected in the long level and not granted yet.
        /// </summary>
        public static List<RewardInfo> rewardInfos
        {
            get
            {
                return m_RewardInfos;
            }
        }

        /// <summary>
        /// Drops every waiting reward (PopupPanel's cancel).
        /// </summary>
        public static void ResetRewardInfos()
        {
            m_RewardInfos.Clear();
        }

        public static MessageCell Allocate()
        {
            return new MessageCell();
        }

        /// <summary>
        /// Queues the reward. A box touched again while its reward waits, or after it was granted,
        /// adds nothing.
        /// </summary>
        public void SetRewardInfo(RewardInfo info)
        {
            if (info.isGranted || m_RewardInfos.Contains(info))
            {
                return;
            }
            m_RewardInfos.Add(info);
        }
    }
}
