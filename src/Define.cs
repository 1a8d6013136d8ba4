/*
 * Static tables of hex colour strings and game-wide constants: string keys, tuning numbers, and
 * reward and cost amounts.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 颜色枚举.用于动态修改颜色.
    /// </summary>
    public class ColorDefine
    {
        /// <summary>
        /// These are six-digit entries, unlike the eight-digit constants below whose last two
        /// digits are alpha. readonly fixes only the array reference, so its elements can still be
        /// overwritten.
        /// </summary>
        public static readonly string[] LEVELPANEL_TXTCOLOR = new string[]
        {
            "fe5115",
            "792f9d",
            "225db6",
            "5d9254",
            "b37941"
        };
        public const string GIFTPANEL_TXTCOLOR = "E96015FF";
        public const string GIFTPANEL_TXTCOLOR_GRAY = "9F9F9FFF";
        public const string GIFTPANEL_BGCOLOR_DEFAULT = "F9F7EFFF";
        public const string GIFTPANEL_BGCOLOR_UNLOCK = "CFCDC4FF";
        public const string GIFTPANEL_BGCOLOR_DOUBLE = "E65879FF";
        /// <summary>
        /// These two share their first six digits and differ only in the last pair, FF against 00.
        /// </summary>
        public const string LEVELPUZZLE_SHINYCOLOR = "A9FFB8FF";
        public const string LEVELPUZZLE_NOSHINECOLOR = "A9FFB800";
    }

    /// <summary>
    /// broad id
    /// </summary>
    public class Define
    {
        /// <summary>
        /// Static rather than const, so it can be assigned at runtime; -1 is only its starting
        /// value.
        /// </summary>
        public static int MAX_LEVEL_GRADE = -1;

        /// <summary>
        /// Also static and writable, as are its five elements.
        /// </summary>
        public static string[] COMBO_ANIM_ARRAY = new string[] { "Good Job!", "Coooool!", "Rampage!", "Excellent!", "Dominating!" };

        public const string AD_CLOSE_PANEL_INTER = "ClosePanelInter";

        public const string AD_GAMING_BANNER = "GamingBanner";

        public const string BUZZ_STATE = "BuzzState";

        public const string START_GAME = "StartGaming";

        public const string START_WHEEL = "StartWheel";

        public const string START_LEVEL = "StartGamingLevel";

        public const string COMPLETE_LEVEL = "CompleteGamingLevel";

        public const string LEVEL_GRADE = "Level_Grade";

        public const float CTRL_EXIT_RANG = 57f;

        public const int MIN_WHEEL_CHANCE = 3;

        public const float SLING_POWER_RATIO = 47f;

        public const float FIXED_HORIZON_Y = 0.8f;

        /// <summary>
        /// 签到
        /// </summary>
        public const string EVT_SIGN = "SignDay";

        /// <summary>
        /// 分享游戏链接
        /// </summary>
        public const string EVT_SHARE = "ShareGameLink";

        public const int DEFAULT_DAILY_COIN = 50;

        public const bool DEFAULT_DAILY_DOUBLE = true;
        /// <summary>
        /// 每关小关卡数量
        /// </summary>
        public const int SUBLEVELCOUNTS = 5;
        /// <summary>
        /// 每个小关生命
        /// </summary>
        public const int LEVEL_HEALTH = 3;
        /// <summary>
        /// 得到钻石
        /// </summary>
        public const int DIRECT_COINS = 600;
        /// <summary>
        /// 幸运之轮游戏消耗钻石
        /// </summary>
        public const int WHEEL_GAME_COST = 1000;
        /// <summary>
        /// Same cost as WHEEL_GAME_COST.
        /// </summary>
        public const int FLIP_GAME_COST = 1000;
        /// <summary>
        /// (小于等于 1) 消耗钻石, (小于等于0) 领取钻石, (大于等于1) 领取card
        /// </summary>
        public const int FLIP_ONCE_TIME = 3;
        /// <summary>
        /// Five lives here, against LEVEL_HEALTH's three.
        /// </summary>
        public const int LEVEL_LONG_LEVEL_HEALTH = 5;
        /// <summary>
        /// 初始签到领取时间(s)
        /// </summary>
        public const int GIFT_TIME = 86400;
        /// <summary>
        /// 初始签到次数
        /// </summary>
        public const int GIFT_COUNT = 5;
        /// <summary>
        /// 初始签到钻石数
        /// </summary>
        public const int GIFT_REWARD = 10000;

        /// <summary>
        /// 转轮教学的储存位置
        /// </summary>
        public const string LOTTERY_GUIDE = "ps_lottery_guide";

    }

}
