namespace SydaTia.Game
{
    /// <summary>
    /// The game's event keys; values start at 10000, clear of the framework's EngineEventID and
    /// SDKEventID ranges.
    /// </summary>
    public enum EventID
    {
        OnLevelComplete = 10000,
        OnLevelConfirm,
        OnPassLevel,
        OnBack,
        OnBallChange,
        OnBoxShow,
        ResetBall,
        LoadRewardLevelBall,
        LoadRewardLevelScene,
        OnRewardLevelComplete,
        OnReviveInGiftsLevel,
        OnGiftBoxInit,
        MoneyNotEnough,
        OnCashAdd,
        OnCoinsAdd,
        OnGemAdd,
        OnItemPurchased,
        OnTopInfoUpdate,
        OnTopLottery,
        OnTopBack,
        OnBottomInfoShow,
        OnBottomToggleLock,
        OnLotteryTagClose,
        OnManagedBack,
        OnLoginGuest,
        OnScratchSumChange,
        OnWheelPlay,
        WheelChanceChanged,
        GetGiftReward,
        UpdateGiftTime,
    }
}
