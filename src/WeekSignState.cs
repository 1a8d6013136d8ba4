using System;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A week of seven sign-in cells, kept in PlayerPrefs as the last signed cell and the date it
    /// was signed. Each new day offers the cell after the last signed one, after the seventh the
    /// first again; a skipped day changes nothing, as SignRewardPrefeb reckons the coming day.
    /// </summary>
    public class WeekSignState
    {
        private const int DAYS_OF_WEEK = 7;

        private const string KEY_LAST_INDEX = "ps_sign_last_index";
        private const string KEY_LAST_DATE = "ps_sign_last_date";
        private const string DATE_FORMAT = "yyyyMMdd";

        /// <summary>
        /// The last signed cell, 0 to 6; -1 before the first sign.
        /// </summary>
        public int lastSignIndex
        {
            get
            {
                return PlayerPrefs.GetInt(KEY_LAST_INDEX, -1);
            }
        }

        public bool isSignAble
        {
            get
            {
                return PlayerPrefs.GetString(KEY_LAST_DATE, string.Empty) != Today();
            }
        }

        /// <summary>
        /// Today's cell, 0 to 6, or -1 once today is signed.
        /// </summary>
        public int signAbleIndex
        {
            get
            {
                if (!isSignAble)
                {
                    return -1;
                }
                return (lastSignIndex + 1) % DAYS_OF_WEEK;
            }
        }

        /// <summary>
        /// Signs today's cell and grants its reward through RewardPanel, whose ad button doubles
        /// it. Does nothing when today is signed already.
        /// </summary>
        public void Sign()
        {
            int index = signAbleIndex;
            if (index < 0)
            {
                return;
            }

            PlayerPrefs.SetInt(KEY_LAST_INDEX, index);
            PlayerPrefs.SetString(KEY_LAST_DATE, Today());
            PlayerPrefs.Save();

            DataAnalysisMgr.S.CustomEvent(Define.EVT_SIGN, (index + 1).ToString());
            UIMgr.S.OpenTopPanel(UIID.RewardPanel, null, Define.DEFAULT_DAILY_COIN);
        }

        private static string Today()
        {
            return DateTime.Now.ToString(DATE_FORMAT);
        }
    }
}
