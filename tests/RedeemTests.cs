/*
 * Drives the game through GameHarness with newline-separated command scripts and checks the text
 * that the screen command returns. Each test starts a fresh harness in a using block and opens the
 * lottery through OpenLottery. It sets gems or cash directly through PlayerInfoMgr, then clicks
 * buttons by panel path and asserts which panels, texts and button states appear. A path ending in
 * #N picks the clone at index N, such as one of the redeem cards.
 */
using System;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Redeeming gift cards, withdrawing cash and signing in, from the lottery screen.</summary>
    public class RedeemTests
    {
        /// <summary>Play, then the wheel button opens TopPanel; the first visit's guide is closed.</summary>
        private static void OpenLottery(GameHarness game)
        {
            // The guide's buttonOk click is needed because each fresh harness visits the lottery
            // for the first time, and the waits let each panel open before the next path is looked
            // up.
            game.Type("click MainPanel/m_BtnPlay\nwait 1\nclick GamingPanel/m_BtnWheel\nwait 1\n"
                + "click GuideWordsPanel/GuideWordItem/buttonOk\nwait 1");
        }

        [Fact]
        public void CardRedeemableOnlyWhileGemsCoverItsCost()
        {
            using (var game = new GameHarness().Start())
            {
                OpenLottery(game);
                // 30,000 gems falls between the first two costs, so card #0 at 25,000 can be
                // redeemed and card #1 at 50,000 cannot.
                PlayerInfoMgr.AddGems(30000);
                string card = "RedeemPanel/Cards/p_RedeemCard(Clone)";
                string screen = game.Type("click TopPanel/TopPanel_BottomInfo/m_BtnRedeem\nwait 1\nscreen");
                Assert.Contains("text " + card + "#0/m_TxtCost \"25,000\"", screen);
                // Carriage returns are stripped so the match can require the line to end right
                // after m_BtnOK, which shows that card #0 carries no (disabled) mark.
                Assert.Contains("button " + card + "#0/m_BtnOK\n", screen.Replace("\r", ""));
                Assert.Contains("button " + card + "#1/m_BtnOK (disabled)", screen);
                Assert.Contains("text " + card + "#2/m_TxtCost \"100,000\"", screen);
                // With no #3 clone on screen, exactly three cards are listed.
                Assert.DoesNotContain(card + "#3", screen);

                screen = game.Type("click " + card + "#1/m_BtnShowCard\nwait 1\nscreen");
                Assert.Contains("text ShowCardDesPanel/m_TxtCardNeed \"50,000\"", screen);
                game.Type("click ShowCardDesPanel/m_BtnFreeTokens\nwait 2\nclick ShowCardDesPanel/m_BtnClose\nwait 1");
                // The free-tokens button adds 600 to the 30,000 gems, giving 30600, and the check
                // reads the data object rather than the screen.
                Assert.Equal("30600", GameHarness.data.GetGems().ToString());

                // Signed out, the card's redeem shows the waiting panel and asks for the login.
                screen = game.Type("click " + card + "#0/m_BtnOK\nscreen");
                Assert.Contains("[sign-in] login", screen);
                Assert.Contains("[WaittingPanel]", screen);

                // Back closes RedeemPanel first, the level's lives still hidden under the lottery,
                // then leaves the lottery.
                screen = game.Type("wait 1\nclick TopPanel/TopPanel_Coins/m_BtnBack\nwait 1\nscreen");
                Assert.DoesNotContain("[RedeemPanel]", screen);
                Assert.Contains("button TopPanel/TopPanel_BottomInfo/m_BtnRedeem", screen);
                Assert.DoesNotContain("WorldUIPanel/m_TxtBallLife", screen);
                screen = game.Type("click TopPanel/TopPanel_Coins/m_BtnBack\nwait 1\nscreen");
                Assert.DoesNotContain("TopPanel/TopPanel_Coins", screen);
                // Only the second Back returns to the level, whose lives text reads Lives x3
                // again.
                Assert.Contains("text WorldUIPanel/m_TxtBallLife \"Lives x3\"", screen);
            }
        }

        [Fact]
        public void WithNoAdTheCardOffersNoFreeCoinsAndOneBackLeavesAfterRedeemCloses()
        {
            // With adsReady set to false, the card detail panel leaves out its free-coins offer.
            using (var game = new GameHarness(adsReady: false).Start())
            {
                OpenLottery(game);
                string screen = game.Type("click TopPanel/TopPanel_BottomInfo/m_BtnRedeem\nwait 1\n" +
                    "click RedeemPanel/Cards/p_RedeemCard(Clone)#0/m_BtnShowCard\nwait 1\nscreen");
                Assert.Contains("[ShowCardDesPanel]", screen);
                Assert.DoesNotContain("Free 600 Coins", screen);

                // RedeemPanel closed by its own button: the next Back leaves the lottery.
                screen = game.Type("click ShowCardDesPanel/m_BtnClose\nwait 1\nclick RedeemPanel/m_BtnClose\nwait 1\n" +
                    "click TopPanel/TopPanel_Coins/m_BtnBack\nwait 1\nscreen");
                Assert.DoesNotContain("[RedeemPanel]", screen);
                Assert.DoesNotContain("TopPanel/TopPanel_Coins", screen);
            }
        }

        [Fact]
        public void WithdrawNeedsTenCash()
        {
            using (var game = new GameHarness().Start())
            {
                OpenLottery(game);
                // 9.9 is just under the ten needed, so the withdraw button opens RedeemCashPanel
                // instead of starting a request.
                PlayerInfoMgr.AddCash(9.9f);
                string screen = game.Type("click TopPanel/TopPanel_BottomInfo/m_BtnWithDraw\nscreen");
                Assert.Contains("[RedeemCashPanel]", screen);
                // m_Paypal is shown at once and hidden after one wait, so this check must run
                // before the wait.
                Assert.True(CommandInterpreter.Find("RedeemCashPanel/m_Paypal").activeSelf);
                game.Type("wait 1");
                Assert.False(CommandInterpreter.Find("RedeemCashPanel/m_Paypal").activeSelf);
                screen = game.Type("click RedeemCashPanel/m_BtnClose\nwait 1\nscreen");
                Assert.DoesNotContain("[RedeemCashPanel]", screen);
                // Closing the panel starts no request, so no waiting panel follows.
                Assert.DoesNotContain("[WaittingPanel]", screen);

                // Taking back the 9.9 and then adding 10 raises the cash by exactly 10 from its
                // starting amount, and at that amount the withdraw goes straight to the waiting
                // panel.
                PlayerInfoMgr.AddCash(-9.9f);
                PlayerInfoMgr.AddCash(10f);
                screen = game.Type("click TopPanel/TopPanel_BottomInfo/m_BtnWithDraw\nwait 1\nscreen");
                Assert.Contains("[WaittingPanel]", screen);
                Assert.DoesNotContain("[RedeemCashPanel]", screen);
            }
        }

        [Fact]
        public void LoginAnswerShowsTheUserInTopPanel()
        {
            using (var game = new GameHarness().Start())
            {
                OpenLottery(game);
                // The screen is read right after the login click, with no wait, to catch the
                // pending state: the waiting panel is up and the username still reads Login.
                string screen = game.Type("click TopPanel/TopPanel_Coins/m_BtnLogin\nwait 1\nclick SignInPanel/m_BtnFBLogin\nscreen");
                Assert.Contains("[WaittingPanel]", screen);
                Assert.Contains("text TopPanel/TopPanel_Coins/m_TxtUsername \"Login\"", screen);

                screen = game.Type("wait 1\nscreen");
                Assert.DoesNotContain("[WaittingPanel]", screen);
                Assert.DoesNotContain("[SignInPanel]", screen);
                Assert.DoesNotContain("m_BtnLogin", screen);
                // After one wait the answer has arrived: the sign-in UI and login button are gone,
                // and the username shows the account name from Environment.UserName.
                Assert.Contains("text TopPanel/TopPanel_Coins/m_TxtUsername \"" + Environment.UserName + "\"", screen);
            }
        }
    }
}
