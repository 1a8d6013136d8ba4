/*
 * Plays a classic level through scripted drags, clicks and waits. It covers aiming at the hole,
 * scoring stages, losing lives, finishing a chapter and its bonus, the rating prompt, the skip
 * panel, and the prize box. It also checks the level's own settings, tips and back buttons, and a
 * few LevelMgr and box rules called directly. Hit computes a drag aimed from the live ball's
 * position. StartAtGrade prepares a save with a raised chapter grade, and Chapter plays a whole
 * chapter. Progress rebuilds the screen dump's progress lines for comparison.
 */
using System;
using System.Globalization;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Playing a classic level (aim, shoot, score, lives, chapter, bonus, rating, skip, prize box) and
    /// the level's own settings, tips and back buttons.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// A drag 240 px to the right of centre, which these tests treat as a shot that misses,
        /// then time for it to end.
        /// </summary>
        private const string Miss = "drag 360 640 600 640\nwait 5";

        /// <summary>
        /// A full-power drag pulled back from the ball away from the level's hole, then the wait
        /// for the stage to end.
        /// </summary>
        private static string Hit()
        {
            // The ball and hole positions are read at call time, so each Hit aims at the current
            // stage.
            Vector3 from = UnityEngine.Object.FindObjectOfType<BallBase>().transform.position;
            Vector3 to = LevelMgr.S.levelRecorder.holeInitPos;
            // The ground-plane direction (x, z) from ball to hole maps onto screen x and y.
            Vector3 d = new Vector3(to.x - from.x, to.z - from.z, 0).normalized;
            // The drag ends opposite the hole, at 1.25 × 15% of the screen size. Example: with the
            // hole straight up on a 720 × 1280 screen, d is (0, 1) and the end is (360, 400).
            // Invariant culture keeps the decimal point a dot in the script.
            return string.Format(CultureInfo.InvariantCulture, "drag 360 640 {0:0.##} {1:0.##}\nwait 3",
                360 - d.x * 1.25f * Screen.width * 0.15f, 640 - d.y * 1.25f * Screen.height * 0.15f);
        }

        /// <summary>The five progress toggles as the screen lists them, the first on ones on.</summary>
        private static string Progress(int on)
        {
            var lines = new string[5];
            for (int i = 0; i < 5; ++i)
            {
                lines[i] = string.Format("toggle GamingPanel/m_LevelInfoGroup/Progress{0} {1}", i, i < on ? "on" : "off");
            }
            // The screen dump lists the toggles on consecutive lines indented by two spaces.
            // Joining the lines the same way lets one Contains check all five in order.
            return string.Join("\n  ", lines);
        }

        /// <summary>
        /// The first session raises the chapter grade grade times and quits. The returned harness
        /// reopens the same save, and the caller must dispose of it.
        /// </summary>
        private static GameHarness StartAtGrade(int grade)
        {
            string dir;
            using (var first = new GameHarness().Start())
            {
                dir = first.saveDir;
                for (int i = 0; i < grade; ++i)
                {
                    GameHarness.data.levelData.AddChapterGrade();
                }
                first.Quit();
            }
            return new GameHarness(saveDir: dir).Start();
        }

        /// <summary>Five hits, the bonus claimed, then what is shown.</summary>
        private static string Chapter(GameHarness game)
        {
            // Five hits complete a chapter. Its bonus panel is claimed before the dump is taken.
            for (int i = 0; i < 5; ++i)
            {
                game.Type(Hit());
            }
            return game.Type("click LevelBonusPanel/m_BtnClaim\nwait 1\nscreen");
        }

        [Fact]
        public void AHitScoresTheStageAndStartsTheNext()
        {
            using (var game = new GameHarness().Start())
            {
                string screen = game.Type("click MainPanel/m_BtnPlay\nscreen");
                Assert.Contains("text GamingPanel/m_LevelInfoGroup/m_TxtCurLvl \"0\"", screen);
                Assert.Contains("text GamingPanel/m_LevelInfoGroup/m_TxtNextLvl \"1\"", screen);
                Assert.Contains(Progress(0), screen);
                Assert.Contains("text WorldUIPanel/m_TxtGuide", screen);

                // One second in, the shot is still flying and progress is still 0. Two more
                // seconds complete the stage and load p_Level_0_1.
                game.Type(Hit().Replace("wait 3", "wait 1"));
                Assert.Equal(0, LevelMgr.S.levelProgress);
                game.Type("wait 2");
                Assert.Contains(Progress(1), game.Screen());
                Assert.Contains("StartGamingLevel p_Level_0_1", game.output);
            }
        }

        [Fact]
        public void MissesCostLivesAndTheThirdRestartsTheChapter()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnPlay");
                game.Type(Hit());
                Assert.Equal(1, LevelMgr.S.levelProgress);

                // A drag ending exactly CTRL_EXIT_RANG above centre fires no shot and costs no
                // life.
                string exitRange = (640 - Define.CTRL_EXIT_RANG).ToString(CultureInfo.InvariantCulture);
                Assert.DoesNotContain("Effect_Shoot", game.Type("drag 360 640 360 " + exitRange + "\nwait 1"));
                Assert.Equal(3, LevelMgr.S.ballHealth);

                // A tap while the shot flies neither ends the shot nor lets a second one fire.
                string shot = game.Type("drag 360 640 600 640\nwait 0.5\ndrag 360 640 360 640\ndrag 360 640 600 640\nwait 5");
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(shot, "Effect_Shoot"));
                Assert.Equal(2, LevelMgr.S.ballHealth);
                Assert.Contains("Lives x2", game.Screen());

                // Two more misses use up the last lives. The chapter restarts at stage 0 with 3
                // lives.
                string shown = game.Type(Miss + "\n" + Miss + "\nscreen");
                Assert.Contains("[sound] sfx_dead", shown);
                Assert.Contains(Progress(0), shown);
                Assert.Equal(0, LevelMgr.S.levelProgress);
                Assert.Equal(3, LevelMgr.S.ballHealth);
            }
        }

        [Fact]
        public void LeavingMidShotCostsNoLifeAndOpensNothing()
        {
            using (var game = new GameHarness().Start())
            {
                // Back while the shot flies, then Back just after a shot has ended (its reset pending).
                foreach (string flight in new[] { "", "\nwait 2.1" })
                {
                    string shown = game.Type("click MainPanel/m_BtnPlay\ndrag 360 640 600 640" + flight +
                        "\nclick GamingPanel/m_BtnBack\nwait 5\nscreen");
                    Assert.DoesNotContain("LevelDie", shown);
                    Assert.DoesNotContain("[GamingPanel]", shown);
                    Assert.Equal(3, LevelMgr.S.ballHealth);
                }
            }
        }

        [Fact]
        public void FiveHitsOpenTheBonusWhoseClaimRaisesTheGrade()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnPlay");
                for (int i = 0; i < 5; ++i)
                {
                    game.Type(Hit());
                }
                Assert.Contains("[LevelBonusPanel]", game.Screen());
                int chance = GameHarness.data.wheelData.chance;

                string screen = game.Type("click LevelBonusPanel/m_BtnClaim\nwait 1\nscreen");
                // Claiming the bonus adds one wheel chance and moves the level texts from 0/1 to
                // 1/2 with the progress cleared.
                Assert.Equal(chance + 1, GameHarness.data.wheelData.chance);
                Assert.Contains("text GamingPanel/m_LevelInfoGroup/m_TxtCurLvl \"1\"", screen);
                Assert.Contains("text GamingPanel/m_LevelInfoGroup/m_TxtNextLvl \"2\"", screen);
                Assert.Contains(Progress(0), screen);
                Assert.DoesNotContain("[LevelBonusPanel]", screen);
            }
        }

        [Fact]
        public void TheRatingIsAskedFromGradeThreeUntilRated()
        {
            // Grade 2 plus one chapter reaches grade 3, where the rating is first asked.
            using (var game = StartAtGrade(2))
            {
                game.Type("click MainPanel/m_BtnPlay");
                Assert.Contains("[RatePanel]", Chapter(game));

                // Closing the prompt without rating asks again after the next chapter. Rating
                // stores HasRate = 1 and stops the prompt. After three chapters the grade is 2 + 3
                // = 5.
                game.Type("click RatePanel/m_BtnClose");
                Assert.Contains("[RatePanel]", Chapter(game));

                game.Type("click RatePanel/m_BtnRate");
                Assert.Equal(1, PlayerPrefs.GetInt("HasRate", 0));
                Assert.DoesNotContain("[RatePanel]", Chapter(game));
                Assert.Equal(5, GameHarness.data.levelData.GetCurGrade());
            }
        }

        [Fact]
        public void SkipPanelRetriesSkipsOrFailsAndNeedsAnAd()
        {
            using (var game = StartAtGrade(1))
            {
                // At grade 1, three misses bring up the skip panel in place of a restart.
                game.Type("click MainPanel/m_BtnPlay\n" + Miss + "\n" + Miss + "\n" + Miss);
                Assert.Contains("[SkipPanel]", game.Screen());

                // Retry keeps the stage at 0 with a single life. Skip advances to stage 1 with a
                // single life.
                game.Type("click SkipPanel/m_BtnRetry\nwait 2");
                Assert.Equal(1, LevelMgr.S.ballHealth);
                Assert.Equal(0, LevelMgr.S.levelProgress);
                Assert.DoesNotContain("[SkipPanel]", game.Screen());

                game.Type(Miss + "\nclick SkipPanel/m_BtnSkip\nwait 2");
                Assert.Equal(1, LevelMgr.S.levelProgress);
                Assert.Equal(1, LevelMgr.S.ballHealth);

                // Closing the panel counts as dying: the chapter restarts at 0 with 3 lives.
                string closed = game.Type(Miss + "\nclick SkipPanel/m_BtnClose\nwait 1\nscreen");
                Assert.Contains("[sound] sfx_dead", closed);
                Assert.DoesNotContain("[SkipPanel]", closed);
                Assert.Equal(0, LevelMgr.S.levelProgress);
                Assert.Equal(3, LevelMgr.S.ballHealth);

                // With ads off, the skip panel is not offered and running out of lives restarts
                // the chapter directly.
                Environment.SetEnvironmentVariable("ADS_READY", "0");
                game.Type(Hit());
                string failed = game.Type(Miss + "\n" + Miss + "\n" + Miss + "\nscreen");
                Assert.Contains("[sound] sfx_dead", failed);
                Assert.DoesNotContain("[SkipPanel]", failed);
                Assert.Equal(0, LevelMgr.S.levelProgress);
            }
        }

        [Fact]
        public void ThePrizeBoxGivesCoinsAndAHiddenBall()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnPlay");
                game.Type(Hit());
                game.Type(Hit());
                var box = UnityEngine.Object.FindObjectOfType<BoxPrizeChecker>();
                // After two hits the box stands at height 3, and the third hit lands the ball in
                // it.
                Assert.Equal(3f, box.transform.position.y);

                Assert.Equal("0", GameHarness.data.GetGems().ToString());
                Assert.Contains("text LevelBoxPrizePanel/m_TxtReward \"+500 Coins\"", game.Type(Hit() + "\nscreen"));
                // The doubled claim leaves 500 gems, selects ball 2 and unlocks it. The level
                // moves on to stage 3, with a p_StarBall placed within 2 units of the stage's ball
                // start.
                game.Type("click LevelBoxPrizePanel/m_BtnDouble\nwait 2");

                Assert.Equal("500", GameHarness.data.GetGems().ToString());
                Assert.Equal(2, GameHarness.data.ballData.ballId);
                Assert.True(GameHarness.data.ballData.GetBallInfo(2).unlock);
                Assert.Equal(3, LevelMgr.S.levelProgress);
                BallBase ball = UnityEngine.Object.FindObjectOfType<BallBase>();
                Assert.Equal("p_StarBall(Clone)", ball.name);
                Assert.True(Vector3.Distance(ball.transform.position, LevelMgr.S.levelRecorder.ballInitPos) < 2);
            }
        }

        [Fact]
        public void SettingsActWhileShownTipsNeedAnAdAndBackLeavesTheLevel()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnPlay");
                // While the settings group is hidden, its share button does nothing: no share and
                // no sound.
                string hidden = game.Type("click GamingPanel/m_BtnShare");
                Assert.DoesNotContain("[share]", hidden);
                Assert.DoesNotContain("[sound]", hidden);
                game.Type("click GamingPanel/m_BtnSetting\nwait 0.5\nclick GamingPanel/m_ToggleVibrate");
                Assert.Equal(0, PlayerPrefs.GetInt("BuzzState", 1));
                game.Type("click GamingPanel/m_ToggleSound");
                Assert.False(AudioMgr.S.isSoundEnable);
                Assert.Contains("[share] ", game.Type("click GamingPanel/m_BtnShare"));
                // Clicking the setting button again hides the group, so the vibrate click is
                // ignored and BuzzState stays 0.
                game.Type("click GamingPanel/m_BtnSetting\nwait 0.5\nclick GamingPanel/m_ToggleVibrate");
                Assert.Equal(0, PlayerPrefs.GetInt("BuzzState", 1));

                string tips = game.Type("click GamingPanel/m_BtnTips\nwait 1.5");
                // Tips first shows a rewarded ad and then draws the guide line. With ADS_READY set
                // to 0 the harness refuses the next click on the button.
                Assert.Matches(@"\[ads\] show LevelReward \(ShowTips\)\n\[effect\] guide line", tips);
                Environment.SetEnvironmentVariable("ADS_READY", "0");
                Assert.Contains("click refused: GamingPanel/m_BtnTips", game.Type("wait 0.1\nclick GamingPanel/m_BtnTips"));

                string main = game.Type("click GamingPanel/m_BtnBack\nwait 1\nscreen");
                Assert.Contains("[MainPanel]", main);
                Assert.DoesNotContain("[GamingPanel]", main);
            }
        }

        [Fact]
        public void SupplyHealthCapsAtThreeOrFiveOnTheLongLevelAndFloorsAtZero()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnPlay");
                // Health floors at 0, and adding 2 and then 3 is capped at 3.
                LevelMgr.S.SupplyHealth(-5);
                Assert.Equal(0, LevelMgr.S.ballHealth);
                LevelMgr.S.SupplyHealth(2);
                LevelMgr.S.SupplyHealth(3);
                Assert.Equal(3, LevelMgr.S.ballHealth);

                game.Type("click GamingPanel/m_BtnBack\nwait 1");
                // The reward level raises the cap to 5, so adding 9 stops at 5.
                GameplayMgr.S.StartRewardLevel();
                LevelMgr.S.SupplyHealth(9);
                Assert.Equal(5, LevelMgr.S.ballHealth);
            }
        }

        [Fact]
        public void TheBoxShowsEveryOtherTimeStageTwoIsReached()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnPlay");
                var box = UnityEngine.Object.FindObjectOfType<BoxPrizeChecker>();
                // Each pair of completions reaches stage 2 and flips boxShowCount between 1 and 2.
                // From 1 the box is not at height 3, where it is offered. From 2, after the false
                // completion restarts the stages, it is back at height 3 and the count returns to
                // 1.
                GameHarness.data.boxShowCount = 1;
                EventSystem.S.Send(EventID.OnLevelComplete, true);
                EventSystem.S.Send(EventID.OnLevelComplete, true);
                Assert.NotEqual(3f, box.transform.position.y);
                Assert.Equal(2, GameHarness.data.boxShowCount);

                EventSystem.S.Send(EventID.OnLevelComplete, false);
                EventSystem.S.Send(EventID.OnLevelComplete, true);
                EventSystem.S.Send(EventID.OnLevelComplete, true);
                Assert.Equal(3f, box.transform.position.y);
                Assert.Equal(1, GameHarness.data.boxShowCount);
            }
        }
    }
}
