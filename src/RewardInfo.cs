using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// A reward of the long gift level: a SceneGiftBox's own, or a gifts_level row drawn for the
    /// last box (tdDataID), queued through MessageCell until PopupPanel grants it.
    /// </summary>
    [Serializable]
    public class RewardInfo
    {
        public enum RewardType
        {
            Coins,
            Cash,
        }

        public RewardType rewardType;
        public float rewardNum;

        /// <summary>
        /// The TDGiftsLevel row this reward was drawn from; -1 (GiftsLevelData's mark for a
        /// reward with no row) when it came from no row.
        /// </summary>
        public int tdDataID = -1;

        [NonSerialized]
        private bool m_Granted;

        public bool isGranted
        {
            get
            {
                return m_Granted;
            }
        }

        /// <summary>
        /// Grants the reward once and takes it off the queue: coins go to the gems, cash to the
        /// cash, and a row's id is recorded so GiftsLevelData does not draw that row again.
        /// PopupPanel's enter button can show the ad twice, so a second call must do nothing.
        /// </summary>
        public void GetReward()
        {
            if (m_Granted)
            {
                return;
            }
            m_Granted = true;
            MessageCell.rewardInfos.Remove(this);

            switch (rewardType)
            {
                case RewardType.Coins:
                    PlayerInfoMgr.AddGems((int)rewardNum);
                    break;
                case RewardType.Cash:
                    PlayerInfoMgr.AddCash(rewardNum);
                    break;
            }

            if (tdDataID != -1)
            {
                DataClassHandler<GameData>.data.giftsLevelData.AddRewardInfo(tdDataID);
            }
            EventSystem.S.Send(EventID.OnTopInfoUpdate);
        }
    }
}
