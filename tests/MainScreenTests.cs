/*
 * Plays the main screen through scripted input: settings that mute sound and share, the shop and
 * its ways out, and the weekly sign-in. Several tests quit and then start a second harness on the
 * same saveDir to check what the first session stored. Sign-in days are simulated by editing the
 * saved date, in the saved file or through PlayerPrefs. The last test calls the week's sign-in
 * state directly for three starting states.
 */
using System;
using System.IO;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The main screen's settings, shop and weekly sign-in.</summary>
    public class MainScreenTests
    {
        /// <summary>
        /// Local date n days back, in the yyyyMMdd form that the sign-in date is saved in.
        /// </summary>
        private static string DaysBack(int days)
        {
            return DateTime.Now.AddDays(-days).ToString("yyyyMMdd");
        }

        [Fact]
        public void SettingsSilenceSoundsShareAndCloseThreeWays()
        {
            string dir;
            using (var game = new GameHarness().Start())
            {
                dir = game.saveDir;
                game.Type("click MainPanel/m_BtnSetting\nwait 1");
                // Toggling plays its click sound while sound is still on. With both sound and
                // music off, sharing plays none.
                Assert.Contains("[sound]", game.Type("click SettingPanel/m_ToggleSound\nclick SettingPanel/m_ToggleBGM"));
                string shared = game.Type("click SettingPanel/m_BtnShare");
                Assert.DoesNotContain("[sound]", shared);
                Assert.Contains("[share] Such a Game!: Such a Funny Game! Let's play!", shared);

                // The panel must close by its close button, by the mask behind it, and by Escape.
                game.Type("click SettingPanel/m_BtnClose\nwait 1");
                Assert.Null(UIMgr.S.FindPanel(UIID.SettingPanel));
                game.Type("click MainPanel/m_BtnSetting\nwait 1\nclick SettingPanel/m_BtnCloseMask\nwait 1");
                Assert.Null(UIMgr.S.FindPanel(UIID.SettingPanel));
                game.Type("click MainPanel/m_BtnSetting\nwait 1\nkey Escape\nwait 1");
                Assert.Null(UIMgr.S.FindPanel(UIID.SettingPanel));
                // Quitting ends this session before the second harness starts on the same
                // directory. The second one must find both sounds off and the music toggle shown
                // off.
                game.Quit();
            }

            using (var game = new GameHarness(saveDir: dir).Start())
            {
                Assert.False(AudioMgr.S.isMusicEnable);
                Assert.False(AudioMgr.S.isSoundEnable);
                string screen = game.Type("click MainPanel/m_BtnSetting\nwait 1\nscreen");
                Assert.Contains("toggle SettingPanel/m_ToggleBGM off", screen);
                Assert.DoesNotContain("[sound]", screen);
            }
        }

        [Fact]
        public void ShopOpensAndClosesByButtonAndBack()
        {
            using (var game = new GameHarness().Start())
            {
                Assert.Contains("[ShopPanel]", game.Type("click MainPanel/m_BtnShop\nwait 1\nscreen"));
                game.Type("click ShopPanel/m_BtnClose\nwait 1");
                Assert.Null(UIMgr.S.FindPanel(UIID.ShopPanel));

                game.Type("click MainPanel/m_BtnShop\nwait 1\nkey Escape\nwait 1");
                Assert.Null(UIMgr.S.FindPanel(UIID.ShopPanel));
                Assert.NotNull(UIMgr.S.FindPanel(UIID.MainPanel));
            }
        }

        [Fact]
        public void SignTodaysCellThenTheNextOnTheNextDay()
        {
            string dir;
            using (var game = new GameHarness().Start())
            {
                dir = game.saveDir;
                string screen = game.Type("click MainPanel/m_BtnSign\nwait 1\nscreen");
                // The trailing "\n" proves that Day1's button has no "(disabled)" suffix, while
                // Day2's button must have one.
                Assert.Contains("button SignPanel/Day1/m_GetButton\n", screen);
                Assert.Contains("button SignPanel/Day2/m_GetButton (disabled)", screen);

                // Signing day 1 logs an analytics event and offers 50 coins. Claiming them without
                // the ad gives exactly 50 gems.
                screen = game.Type("click SignPanel/Day1/m_GetButton\nwait 1\nscreen");
                Assert.Contains("[analytics] SignDay 1", screen);
                Assert.Contains("\"+50 Coins\"", screen);
                game.Type("click RewardPanel/m_BtnClaim\nwait 1");
                Assert.Equal("50", PlayerInfoMgr.playerGems.ToString());

                screen = game.Type("click MainPanel/m_BtnSign\nwait 1\nscreen");
                // Once signed, no cell can be signed until the next day.
                Assert.Contains("button SignPanel/Day1/m_GetButton (disabled)", screen);
                Assert.Contains("button SignPanel/Day2/m_GetButton (disabled)", screen);
                game.Quit();
            }

            // The save dated a day back, as a user would edit it.
            string prefs = Path.Combine(dir, "PlayerPrefs.json");
            // Every occurrence of today's date in the saved prefs becomes yesterday's. The next
            // session sees the last signing as a day old.
            File.WriteAllText(prefs, File.ReadAllText(prefs).Replace(DaysBack(0), DaysBack(1)));

            using (var game = new GameHarness(saveDir: dir).Start())
            {
                string screen = game.Type("click MainPanel/m_BtnSign\nwait 1\nscreen");
                Assert.Contains("button SignPanel/Day1/m_GetButton (disabled)", screen);
                Assert.Contains("button SignPanel/Day2/m_GetButton\n", screen);

                // Day 2 is taken with the ad's double. Together with day 1's 50, the gems total
                // 200, and the reward panel is closed afterwards.
                game.Type("click SignPanel/Day2/m_GetButton\nwait 1\nclick RewardPanel/m_BtnDouble\nwait 2");
                Assert.Equal("200", PlayerInfoMgr.playerGems.ToString());
                Assert.Null(UIMgr.S.FindPanel(UIID.RewardPanel));
            }
        }

        [Fact]
        public void SignRewardOffersTheAdOnceOneIsReady()
        {
            using (var game = new GameHarness(adsReady: false).Start())
            {
                string screen = game.Type("click MainPanel/m_BtnSign\nwait 1\nclick SignPanel/Day1/m_GetButton\nwait 1\nscreen");
                // With no ad ready, the reward panel has no double button at all.
                Assert.DoesNotContain("RewardPanel/m_BtnDouble", screen);
                game.Type("click RewardPanel/m_BtnClaim\nwait 1");

                // The game left open into the next day, and an ad loaded by then.
                PlayerPrefs.SetString("ps_sign_last_date", DaysBack(1));
                Environment.SetEnvironmentVariable("ADS_READY", "1");
                game.Type("click MainPanel/m_BtnSign\nwait 1\nclick SignPanel/Day2/m_GetButton\nwait 1\nclick RewardPanel/m_BtnDouble\nwait 2");
                Assert.Equal("200", PlayerInfoMgr.playerGems.ToString());
            }
        }

        [Theory]
        [InlineData(2, 1, 3)]   // next day: the next cell
        [InlineData(6, 1, 0)]   // after the seventh: the first again
        [InlineData(-1, -1, 0)] // never signed: the first cell
        public void WeekOffersTheCellAfterTheLastSigned(int lastIndex, int daysBack, int expected)
        {
            using (new GameHarness().Start())
            {
                // A lastIndex of -1 writes no prefs, which is the never-signed case.
                if (lastIndex >= 0)
                {
                    PlayerPrefs.SetInt("ps_sign_last_index", lastIndex);
                    PlayerPrefs.SetString("ps_sign_last_date", DaysBack(daysBack));
                }
                WeekSignState week = SignSystem.S.weekSignState;
                Assert.True(week.isSignAble);
                Assert.Equal(expected, week.signAbleIndex);

                // After signing, the signed cell becomes lastSignIndex, and nothing more can be
                // signed today; signAbleIndex reads -1.
                week.Sign();
                Assert.Equal(expected, week.lastSignIndex);
                Assert.False(week.isSignAble);
                Assert.Equal(-1, week.signAbleIndex);
            }
        }
    }
}
