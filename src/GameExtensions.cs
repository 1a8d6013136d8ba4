using System;
using System.Collections;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public static class GameExtensions
    {
        public static void CallWithDelay(this MonoBehaviour mono, Action action, float delay)
        {
            // The coroutine runs on the caller, so it stops with the caller's object.
            mono.StartCoroutine(DelayCall(action, delay));
        }

        private static IEnumerator DelayCall(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }

        /// <summary>
        /// Vibrates unless the player turned vibration off (BuzzState 0; on by default).
        /// </summary>
        public static void DoBuzz()
        {
            if (PlayerPrefs.GetInt(Define.BUZZ_STATE, 1) == 1)
            {
                Handheld.Vibrate();
            }
        }

        /// <summary>
        /// Current Unix time in seconds, as a string (saved in GiftData and parsed back).
        /// </summary>
        public static string GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        }

        /// <summary>
        /// Installs that came through a campaign see the cash, wheel and reward features.
        /// </summary>
        public static bool IsAfNonOrganic()
        {
            return InstallAttribution.IsNonOrganic;
        }

        public static bool IsRewardReady(string name)
        {
            return AdsMgr.S.GetAdInterface(name).isAdReady;
        }

        public static void ShareGame()
        {
            DataAnalysisMgr.S.CustomEvent(Define.EVT_SHARE);
            SocialMgr.S.ShareTextWithURL("Such a Game!", "Such a Funny Game! Let's play!",
                "https://play.google.com/store/apps/details?id=com.example.app");
        }
    }
}
