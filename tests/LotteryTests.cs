/*
 * Plays the lottery screens through scripted input: the wheel paid by chances and by gems, the
 * card flip round and its tally, and the timed gift box with its countdown. The lottery's rules
 * are also called directly: guaranteed wheel spins and weight columns, the flip table's rate
 * ranges, token rates, and the guards in AddChance and AddGems. Screen dumps from game.Type are
 * read back with Read, and the paid amounts are traced against GameHarness.data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The lottery: the wheel, the card flip and the gift box.</summary>
    public class LotteryTests
    {
        /// <summary>
        /// Reaches the wheel for the first time and dismisses the guide words that a first visit
        /// shows.
        /// </summary>
        const string Enter = "click MainPanel/m_BtnPlay\nclick GamingPanel/m_BtnWheel\nwait 0.5\nclick GuideWordsPanel/GuideWordItem/buttonOk\nwait 0.5";

        /// <summary>
        /// Finds the line `text &lt;path&gt; "..."` in a screen dump and returns what is between
        /// the quotes. The path is escaped, and . does not cross a newline, so the match stays on
        /// that line. A missing line fails the test with the path named.
        /// </summary>
        static string Read(string screen, string path)
        {
            Match m = Regex.Match(screen, "text " + Regex.Escape(path) + " \"(.*)\"");
            Assert.True(m.Success, path + " not shown");
            return m.Groups[1].Value;
        }

        /// <summary>
        /// Invariant culture makes "2.5" parse the same on any machine locale.
        /// </summary>
        static float Num(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>The slot under the pointer: WheelPanel turns the wheel to -id * 45 - 22.5.</summary>
        static TDWheel StoppedSlot()
        {
            // WheelPanel leaves z at -id*45-22.5. localEulerAngles reports that wrapped into [0,
            // 360), which is 337.5 - id*45.
            float z = CommandInterpreter.Find("WheelPanel/m_BgTrans").transform.localEulerAngles.z;
            // The code inverts that formula, and rounding absorbs float drift. Example: z = 247.5
            // gives (337.5 - 247.5)/45 = 2. A z just under 360 gives a value near -0.5, and a z
            // near 0 gives 7.5, which rounds to 8. The double modulo folds both back into 0..7.
            int id = ((int)System.Math.Round((337.5f - z) / 45f) % 8 + 8) % 8;
            return TDWheelTable.GetData(id);
        }

        [Fact]
        public void SpinPaidByChanceThenByGemsPaysTheSlotItStopsOn()
        {
            using (var game = new GameHarness().Start())
            {
                // 1500 gems cover the one spin paid by gems, which costs 1000.
                PlayerInfoMgr.AddGems(1500);
                string screen = game.Type("click MainPanel/m_BtnPlay\nclick GamingPanel/m_BtnWheel\nwait 0.5\nscreen");
                Assert.Contains("[GuideWordsPanel]", screen);
                Assert.Contains("toggle TopPanel/TopPanel_BottomInfo/m_ToggleSpin on", screen);
                Assert.Equal("1500", Read(screen, "TopPanel/TopPanel_Coins/m_TxtGems"));
                Assert.DoesNotContain("[GuideWordsPanel]", game.Type("click GuideWordsPanel/GuideWordItem/buttonOk\nwait 0.5\nscreen"));
                // Dismissing the guide words stores LOTTERY_GUIDE as 1, so later visits skip them.
                Assert.Equal(1, PlayerPrefs.GetInt(Define.LOTTERY_GUIDE, 0));

                float cash = 0;
                long gems = 1500;
                for (int spin = 1; spin <= 4; spin++)
                {
                    // Spins 1 to 3 spend the three starting chances, leaving 2, 1 and then 0. Spin
                    // 4 has no chance left and uses the gem start button.
                    bool byGems = spin == 4;
                    screen = game.Type((byGems ? "click WheelPanel/m_BtnTokenStart" : "click WheelPanel/m_BtnDraw") + "\nwait 4\nscreen");
                    // Locked while it spins; a chance or 1000 gems paid for it.
                    Assert.Contains("button TopPanel/TopPanel_Coins/m_BtnBack (disabled)", screen);
                    Assert.Contains("toggle TopPanel/TopPanel_BottomInfo/m_ToggleCard off (disabled)", screen);
                    Assert.DoesNotContain("[WheelRewardPanel]", screen);
                    // On spin 1 this expects 3 - 1 = 2 chances left. On the gem spin the chances
                    // stay at 0.
                    Assert.Equal(byGems ? 0 : 3 - spin, GameHarness.data.wheelData.chance);
                    gems -= byGems ? 1000 : 0;
                    Assert.Equal(gems.ToString(), GameHarness.data.GetGems().ToString());

                    // The reward panel is absent after the 4 s wait but must be up one second
                    // later.
                    screen = game.Type("wait 1\nscreen");
                    TDWheel slot = StoppedSlot();
                    // wheel.txt guarantees slot 0 on the third spin.
                    if (spin == 3)
                    {
                        Assert.Equal(0, slot.id);
                    }
                    // A DollarHandler slot pays amount/100 in cash and no coins. Any other slot
                    // pays amount as coins, which land in the gems counter. Example: a dollar slot
                    // of 250 shows "+ 0 Coins" and "+ $2.5".
                    bool dollar = slot.handlerName == "DollarHandler";
                    Assert.Equal("+ " + (dollar ? 0 : slot.amount) + " Coins", Read(screen, "WheelRewardPanel/m_TxtReward"));
                    Assert.Equal("+ $" + (dollar ? slot.amount / 100f : 0), Read(screen, "WheelRewardPanel/m_TxtRewardCash"));

                    game.Type("click WheelRewardPanel/m_BtnClaim\nwait 1");
                    cash += dollar ? slot.amount / 100f : 0;
                    gems += dollar ? 0 : slot.amount;
                    // Cash is a float sum, so it is compared to 3 decimal places.
                    Assert.Equal(cash, GameHarness.data.GetCashs(), 3);
                    Assert.Equal(gems.ToString(), GameHarness.data.GetGems().ToString());
                }
                // The back button is listed with no "(disabled)" suffix once the spins are over.
                // Carriage returns are stripped so that the "\n" right after the path still
                // matches.
                Assert.Contains("button TopPanel/TopPanel_Coins/m_BtnBack\n", game.Screen().Replace("\r", ""));
            }
        }

        [Fact]
        public void FlipRoundPaysTheTallyOfTheFlippedCards()
        {
            using (var game = new GameHarness().Start())
            {
                // Opens the card tab and starts a round with the ad button. The chance count must
                // drop from 3 to 2.
                game.Type(Enter + "\nclick TopPanel/TopPanel_BottomInfo/m_ToggleCard\nwait 0.5\nclick FlipGamePanel/m_BtnAdStart\nwait 1.5");
                Assert.Equal(2, GameHarness.data.wheelData.chance);
                // Three cards are flipped. The "#n" suffix picks the n-th Card(Clone) among
                // same-named nodes.
                string screen = game.Type("click FlipGamePanel/Card(Clone)#0/m_BtnBg\nwait 1\nclick FlipGamePanel/Card(Clone)#1/m_BtnBg\nwait 1\n" +
                    "click FlipGamePanel/Card(Clone)#2/m_BtnBg\nwait 1.5\nscreen");
                // After three flips no opportunities are left, and the video offer panel pops up.
                Assert.Equal("0", Read(screen, "FlipGamePanel/m_TxtOppos"));
                Assert.Contains("[FlipVideoPopPanel]", screen);

                int tokens = 0;
                float cash = 0;
                for (int i = 0; i < 3; i++)
                {
                    // A card shows either "x N" tokens or "$N" cash. The loop sums both kinds over
                    // the three cards.
                    string shown = Read(screen, "FlipGamePanel/Card(Clone)#" + i + "/m_TxtReward");
                    if (shown.StartsWith("x "))
                        tokens += int.Parse(shown.Substring(2));
                    else
                        cash += Num(shown.Substring(1));
                }

                screen = game.Type("click FlipVideoPopPanel/m_BtnContinue\nwait 2.5\nscreen");
                Assert.Equal("+ " + tokens + " Coins", Read(screen, "WheelRewardPanel/m_TxtReward"));
                // Substring(3) drops the "+ $" prefix before the shown cash is compared. Once the
                // round is over, the opportunities text reads "-".
                Assert.Equal(cash, Num(Read(screen, "WheelRewardPanel/m_TxtRewardCash").Substring(3)), 3);
                Assert.Equal("-", Read(screen, "FlipGamePanel/m_TxtOppos"));

                game.Type("click WheelRewardPanel/m_BtnClaim\nwait 1");
                // No gems were held before this round, so the gems equal the card tokens exactly.
                Assert.Equal(tokens.ToString(), GameHarness.data.GetGems().ToString());
                Assert.Equal(cash, GameHarness.data.GetCashs(), 3);

                // The tabs are one group: the wheel tab takes over from the card tab.
                game.Type("click TopPanel/TopPanel_BottomInfo/m_ToggleSpin\nwait 1");
                Assert.NotNull(UIMgr.S.FindPanel(UIID.WheelPanel));
                Assert.Null(UIMgr.S.FindPanel(UIID.FlipGamePanel));
            }
        }

        [Fact]
        public void FlipStartWithoutChanceOrAdSaysAdsNotReady()
        {
            using (var game = new GameHarness(adsReady: false).Start())
            {
                game.Type(Enter + "\nclick TopPanel/TopPanel_BottomInfo/m_ToggleCard\nwait 0.5");
                // Removes every chance, so starting the round depends on an ad alone, and no ad is
                // ready.
                GameHarness.data.wheelData.AddChance(-GameHarness.data.wheelData.chance);
                string said = game.Type("click FlipGamePanel/m_BtnAdStart\nwait 1\nscreen");
                Assert.Contains("[message] Ads is not Ready.", said);
                // A refused start leaves no round running, so the opportunities text stays "-".
                Assert.Equal("-", Read(said, "FlipGamePanel/m_TxtOppos"));
            }
        }

        [Fact]
        public void GiftDueIsGrantedByAdAndTheTimerRestarts()
        {
            using (var game = new GameHarness().Start())
            {
                GiftData gift = GameHarness.data.giftData;
                string screen = game.Type(Enter + "\nscreen");
                // The first visit has already stamped box number 1, and its timer still runs, so
                // the button is disabled.
                Assert.Equal(1, gift.giftCount);
                Assert.Contains("button TopPanel/TopPanel_BottomInfo/m_BtnGift (disabled)", screen);

                long now = long.Parse(GameExtensions.GetTimeStamp());
                // Moving the stamp GIFT_TIME + 5 seconds into the past makes the box due. The
                // timer's next tick, within 1.1 s, shows "Daily".
                gift.createTimestamp = (now - Define.GIFT_TIME - 5).ToString();
                screen = game.Type("wait 1.1\nscreen");
                Assert.Equal("Daily", Read(screen, "TopPanel/TopPanel_BottomInfo/m_TxtLeftGiftTime"));
                Assert.True(GiftBoxMgr.S.GiftState);

                screen = game.Type("click TopPanel/TopPanel_BottomInfo/m_BtnGift\nwait 0.5\nscreen");
                Assert.Equal("+10000 Coins", Read(screen, "GiftRewardPanel/m_TxtReward"));
                // The ad doubles the 10000 coins.
                game.Type("click GiftRewardPanel/m_BtnDouble\nwait 2");
                Assert.Equal("20000", GameHarness.data.GetGems().ToString());
                Assert.Equal(2, gift.giftCount);
                Assert.False(GiftBoxMgr.S.GiftState);

                // Ten seconds on, the next tick shows the countdown about there.
                gift.createTimestamp = (long.Parse(gift.createTimestamp) - 10).ToString();
                screen = game.Type("wait 1.1\nscreen");
                Assert.Contains("button TopPanel/TopPanel_BottomInfo/m_BtnGift (disabled)", screen);
                // The countdown text is parsed as hh:mm:ss.
                TimeSpan left = TimeSpan.ParseExact(Read(screen, "TopPanel/TopPanel_BottomInfo/m_TxtLeftGiftTime"), "hh\\:mm\\:ss", null);
                Assert.InRange(left.TotalSeconds, Define.GIFT_TIME - 13, Define.GIFT_TIME - 10);

                // GIFT_COUNT boxes in all: the box stamped last is number giftCount.
                gift.giftCount = Define.GIFT_COUNT;
                // giftCount equal to GIFT_COUNT still counts as a box left. One more counts as
                // none.
                Assert.True(GiftBoxMgr.S.IsGiftLeft());
                gift.giftCount = Define.GIFT_COUNT + 1;
                Assert.False(GiftBoxMgr.S.IsGiftLeft());

                // Back leaves the lottery: both top bars vanish from the dump and neither lottery
                // panel stays open.
                screen = game.Type("click TopPanel/TopPanel_Coins/m_BtnBack\nwait 1\nscreen");
                Assert.DoesNotContain("TopPanel_Coins", screen);
                Assert.DoesNotContain("TopPanel_BottomInfo", screen);
                Assert.Null(UIMgr.S.FindPanel(UIID.WheelPanel));
                Assert.Null(UIMgr.S.FindPanel(UIID.FlipGamePanel));

                // A later visit through TopStatsGroup's redeem opens RedeemPanel, not the guide.
                screen = game.Type("click GamingPanel/m_TopStats/m_BtnRedeem\nwait 0.5\nscreen");
                Assert.Contains("[RedeemPanel]", screen);
                Assert.DoesNotContain("[GuideWordsPanel]", screen);
            }
        }

        [Fact]
        public void WheelForcesItsGuaranteedSpinsAndDrawsInTheWeightColumn()
        {
            using (new GameHarness().Start())
            {
                // wheel.txt: id 0 is guaranteed on spins 3 and 10 (twice at most), id 2 on spin 6
                // (once); id 6 weighs 0 in weight column 0 and 2 of 100 in column 2.
                WheelData wheel = GameHarness.data.wheelData;
                // Column 0 gives id 6 a weight of 0. The ten draws below are spins 1 to 10.
                wheel.SetWeight(0);
                var got = new List<int>();
                for (int i = 0; i < 10; ++i)
                {
                    got.Add(WheelMgr.S.GetRandamRewardId());
                }
                // Indices 2, 5 and 9 are spins 3, 6 and 10, the guaranteed ones. rewardCount then
                // records id 0 paid twice and id 2 paid once.
                Assert.Equal(new[] { 0, 2, 0 }, new[] { got[2], got[5], got[9] });
                Assert.Equal(2, wheel.GetWheelWeightData(0).rewardCount);
                Assert.Equal(1, wheel.GetWheelWeightData(2).rewardCount);

                // Spins 3 and 6 again: both have had their rewards, so the draw decides.
                wheel.totalWheelCount = 2;
                WheelMgr.S.GetRandamRewardId();
                wheel.totalWheelCount = 5;
                WheelMgr.S.GetRandamRewardId();
                Assert.Equal(2, wheel.GetWheelWeightData(0).rewardCount);
                Assert.Equal(1, wheel.GetWheelWeightData(2).rewardCount);

                var column0 = new List<int>();
                var column2 = new List<int>();
                for (int i = 0; i < 1000; ++i)
                {
                    column0.Add(WheelMgr.S.GetRandamRewardId());
                }
                wheel.SetWeight(2);
                for (int i = 0; i < 1000; ++i)
                {
                    column2.Add(WheelMgr.S.GetRandamRewardId());
                }
                // Weight 0 never draws id 6 in column 0. In column 2, with a weight of 2 in 100,
                // the chance of 1000 draws without a 6 is 0.98^1000, about 2e-9.
                Assert.DoesNotContain(6, column0);
                Assert.Contains(6, column2);
            }
        }

        [Fact]
        public void CalcRewardMapsTheDrawRangeToGroupZeroPositions()
        {
            using (new GameHarness().Start())
            {
                // flipGame.txt group 0: rates 30, 20, 5, 30, 15.
                Assert.Equal(100, TDFlipGameTable.SumRate());
                // The cumulative rates are 30, 50, 55, 85 and 100. A draw goes to the first
                // position whose sum exceeds it, so 29 gives 1, 30 gives 2, 54 gives 3, 55 gives 4
                // and 99 gives 5. The pairs test both ends of each range.
                int[] draws = { 0, 29, 30, 49, 50, 54, 55, 84, 85, 99 };
                int[] positions = { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5 };
                for (int i = 0; i < draws.Length; i++)
                {
                    Assert.Equal(positions[i], TDFlipGameTable.CalcReward(draws[i]));
                }
                // Draws outside 0..99 fall back to position 1.
                Assert.Equal(1, TDFlipGameTable.CalcReward(100));
                Assert.Equal(1, TDFlipGameTable.CalcReward(-1));
            }
        }

        [Fact]
        public void TokenRateFallsWithTheGemsAndSyncTokenRoundsToHundreds()
        {
            using (new GameHarness().Start())
            {
                var rates = new List<float>();
                long had = 0;
                foreach (long gems in new long[] { 3699999, 3700000, 3800000, 4170000, 4970000, 5910000 })
                {
                    // AddGems adds to the balance, so only the difference is added to reach each
                    // total. The rate then steps from 1 down to 0.1 as the totals rise.
                    PlayerInfoMgr.AddGems(gems - had);
                    had = gems;
                    rates.Add(PlayerInfoMgr.GetTokenRate());
                }
                Assert.Equal(new[] { 1f, 0.9f, 0.85f, 0.7f, 0.4f, 0.1f }, rates);

                // SyncToken rounds down to a multiple of 100 with 100 as the floor: 250 gives 200,
                // 50 gives 100, and -300 gives 100.
                Assert.Equal(200, PlayerInfoMgr.SyncToken(250));
                Assert.Equal(1000, PlayerInfoMgr.SyncToken(1000));
                Assert.Equal(100, PlayerInfoMgr.SyncToken(50));
                Assert.Equal(100, PlayerInfoMgr.SyncToken(-300));
            }
        }

        [Fact]
        public void AddChanceRefusesToGoBelowZero()
        {
            using (new GameHarness().Start())
            {
                WheelData wheel = GameHarness.data.wheelData;
                Assert.Equal(3, wheel.chance);
                // A change that would leave fewer than zero chances is refused and changes
                // nothing. Reaching exactly 0 is allowed.
                Assert.False(wheel.AddChance(-4));
                Assert.Equal(3, wheel.chance);
                Assert.True(wheel.AddChance(-3));
                Assert.False(wheel.AddChance(-1));
                Assert.Equal(0, wheel.chance);
            }
        }

        [Fact]
        public void AddGemsRefusesAnOverdraftWithMoneyNotEnough()
        {
            using (new GameHarness().Start())
            {
                var sent = new List<object>();
                EventSystem.S.Register(EventID.MoneyNotEnough, (key, args) => sent.Add(args[0]));
                PlayerInfoMgr.AddGems(999);
                // The refused overdraft sends a single MoneyNotEnough event, whose first argument
                // is 1, and leaves 999. Spending exactly 999 succeeds and leaves 0.
                Assert.False(PlayerInfoMgr.AddGems(-1000));
                Assert.Equal("999", PlayerInfoMgr.playerGems.ToString());
                Assert.Equal(new object[] { 1 }, sent);
                Assert.True(PlayerInfoMgr.AddGems(-999));
                Assert.Equal("0", PlayerInfoMgr.playerGems.ToString());
            }
        }
    }
}
