/*
 * Panel ids numbered from 1. No member has the value 25 and none has 0, so the values are not a
 * continuous range and default(UIID) names no panel.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// Panel ids; a panel's prefab is named after its id unless registered otherwise.
    /// </summary>
    public enum UIID
    {
        MainPanel = 1,
        WorldUIPanel = 2,
        GamingPanel = 3,
        TopPanel = 4,
        SettingPanel = 5,
        ShopPanel = 6,
        SignPanel = 7,
        RewardPanel = 8,
        RedeemPanel = 9,
        WheelPanel = 10,
        WheelRewardPanel = 11,
        RedeemCashPanel = 12,
        ShowCardDesPanel = 13,
        SignInPanel = 14,
        GiftRewardPanel = 15,
        LevelBonusPanel = 16,
        LevelBoxPrizePanel = 17,
        SkipPanel = 18,
        RatePanel = 19,
        PopupPanel = 20,
        MyTipsPanel = 21,
        GuideWordsPanel = 22,
        NetWaitingPanel = 23,
        FlipVideoPopPanel = 24,
        FlipGamePanel = 26,
    }
}
