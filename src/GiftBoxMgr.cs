using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The lottery's gift box timer over GameData.giftData: a box is due Define.GIFT_TIME seconds
    /// after it was stamped. While running it sends UpdateGiftTime each second and GetGiftReward
    /// whenever GiftState changes.
    /// </summary>
    public class GiftBoxMgr : TSingleton<GiftBoxMgr>
    {
        private Timer m_Timer;
        private bool m_LastState;

        /// <summary>
        /// Seconds until the current box is due, never below 0. A box not stamped yet (before the
        /// first lottery visit) shows the whole GIFT_TIME.
        /// </summary>
        public int LeftTimeSec
        {
            get
            {
                StartTimer();
                return CalcLeftTimeSec();
            }
        }

        /// <summary>
        /// A gift can be taken now: one is left and its time is up.
        /// </summary>
        public bool GiftState
        {
            get
            {
                StartTimer();
                return CalcGiftState();
            }
        }

        /// <summary>
        /// giftCount numbers the box stamped last (the first lottery visit stamps box 1), so a
        /// box is left while it is at most GIFT_COUNT.
        /// </summary>
        public bool IsGiftLeft()
        {
            StartTimer();
            return giftData.giftCount <= Define.GIFT_COUNT;
        }

        /// <summary>
        /// Stamps a new box now (the first lottery visit and every grant).
        /// </summary>
        public void ResetTime()
        {
            giftData.ResetTime();
            StartTimer();
            OnTick(0);
        }

        private void StartTimer()
        {
            if (m_Timer != null)
            {
                return;
            }
            m_Timer = Timer.S;
            m_LastState = CalcGiftState();
            m_Timer.Post2Really(OnTick, 1, -1);
        }

        private void OnTick(int count)
        {
            EventSystem.S.Send(EventID.UpdateGiftTime);

            bool state = CalcGiftState();
            if (state != m_LastState)
            {
                m_LastState = state;
                EventSystem.S.Send(EventID.GetGiftReward, state);
            }
        }

        private int CalcLeftTimeSec()
        {
            long stamp;
            if (!long.TryParse(giftData.createTimestamp, out stamp))
            {
                return Define.GIFT_TIME;
            }
            long passed = long.Parse(GameExtensions.GetTimeStamp()) - stamp;
            return (int)Math.Max(0, Define.GIFT_TIME - passed);
        }

        private bool CalcGiftState()
        {
            return !string.IsNullOrEmpty(giftData.createTimestamp) && giftData.giftCount <= Define.GIFT_COUNT
                && CalcLeftTimeSec() <= 0;
        }

        private static GiftData giftData
        {
            get { return DataClassHandler<GameData>.data.giftData; }
        }
    }
}
