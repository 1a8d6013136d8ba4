/*
 * Tests drive the gift level only through host commands, reading the printed screen, panels,
 * cannon and ball positions, lives and the save. Most start from StartAtGrade5, which runs the
 * game once to edit and quit a save in a temporary folder, then starts a second run on that folder
 * so the level is entered from a loaded save. Shots are drags followed by waits long enough for
 * the ball to stop. Game state is static and shared, so each harness resets it when it starts and
 * when it is disposed, and the assembly runs these tests one at a time.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The gift level: entry, boxes and their rewards, lives, revive and the way back.</summary>
    public class GiftLevelTests
    {
        // A full drag pulled straight back shoots along +z (about 32 units); one pulled to the right shoots along -x, past no
        // box and off the lane.
        private const string SHOOT_AHEAD = "drag 360 640 360 400\nwait 5";
        private const string SHOOT_ASIDE = "drag 360 640 600 640\nwait 5";

        /// <summary>A save at grade 5 with a ball chosen (the Fire ball unless told), as a player who got there has it.</summary>
        private static GameHarness StartAtGrade5(int ballId = 1)
        {
            // The folder outlives the first harness, whose Dispose resets static state but leaves
            // the files.
            string dir;
            using (var first = new GameHarness().Start())
            {
                dir = first.saveDir;
                GameHarness.data.levelData.lstChapters[0].currentGrade = 5;
                // Index 1 is unlocked so that the default ballId of 1 names a ball the save owns.
                GameHarness.data.ballData.lstBalls[1].unlock = true;
                GameHarness.data.ballData.ballId = ballId;
                // The edits are marked dirty before Quit, and the second run is expected to load
                // them from the same folder.
                GameHarness.data.SetDataDirty();
                first.Quit();
            }
            return new GameHarness(saveDir: dir).Start();
        }

        /// <summary>
        /// Looked up on every read, so it always finds the cannon of the level currently loaded.
        /// </summary>
        private static Transform cannon { get { return Object.FindObjectOfType<CannonBase>().transform; } }

        [Fact]
        public void GiftLevelButtonStartsTheLongLevelWithTheCameraOnTheCannonball()
        {
            using (var game = StartAtGrade5())
            {
                Assert.Contains("button MainPanel/m_BtnRewardLevel", game.Screen());
                string screen = game.Type("click MainPanel/m_BtnRewardLevel\nwait 1\nscreen");

                // Entering the gift level marks it done at once, before any shot lands.
                Assert.Equal(LevelMode.Reward, LevelMgr.S.levelMode);
                Assert.Equal("p_Level_Long(Clone)", LevelMgr.S.levelRecorder.name);
                Assert.True(GameHarness.data.isRewardLevelComplete);
                Assert.Contains("Lives x6", screen);
                // The long level has no guide wall, so grade 5's wall hint is not shown; the classic
                // level's grade texts and progress are hidden with their group.
                Assert.DoesNotContain("Blue Wall", screen);
                Assert.DoesNotContain("m_TxtCurLvl", screen);
                Assert.DoesNotContain("Progress", screen);

                LongLevelBall ball = Object.FindObjectOfType<LongLevelBall>();
                game.Type("drag 360 640 360 400\nwait 0.6");
                Assert.True(ball.transform.position.z > 10);
                // The camera trails the ball by 12 units along z; a precision of 0 compares
                // rounded whole units.
                Assert.Equal(ball.transform.position.z - 12, GameCamMgr.S.transform.position.z, 0);

                // Back while the shot that touched box 1 flies: nothing opens and no life is taken later.
                screen = game.Type("click GamingPanel/m_BtnBack\nwait 5\nscreen");
                Assert.Contains("[MainPanel]", screen);
                Assert.DoesNotContain("[PopupPanel]", screen);
                Assert.DoesNotContain("[MyTipsPanel]", screen);
                Assert.Equal(3, LevelMgr.S.ballHealth);
            }
        }

        [Fact]
        public void ShotsMoveTheCannonAndTouchedBoxesAreOfferedAtTheNextStop()
        {
            using (var game = StartAtGrade5())
            {
                game.Type("click MainPanel/m_BtnRewardLevel\nwait 1");
                string screen = game.Type(SHOOT_AHEAD + "\nscreen");

                // A full shot ahead travels about 32 units from the start, hence 28 to 36.
                Assert.InRange(cannon.position.z, 28f, 36f);
                // The touched box's image is hidden once the ball reaches it.
                Assert.False(LevelMgr.S.levelRecorder.transform.Find("GiftBox1/m_Img").gameObject.activeSelf);
                Assert.Contains("text PopupPanel/m_RewardDesLable \" +100 Coins \"", screen);
                game.Type("click PopupPanel/m_EnterBtn\nwait 2");
                // The +100 Coins reward is counted by GetGems.
                Assert.Equal("100", GameHarness.data.GetGems().ToString());
                Assert.Null(UIMgr.S.FindPanel(UIID.PopupPanel));

                // The last box (z 46) draws a gifts_level row; Cancel drops it unrecorded.
                Assert.Contains("[PopupPanel]", game.Type(SHOOT_AHEAD + "\nscreen"));
                // A second full shot adds roughly another 32 units, reaching 60 to 68.
                Assert.InRange(cannon.position.z, 60f, 68f);
                // A positive id marks a row from the gift table; the fallback reward uses -1.
                Assert.True(MessageCell.rewardInfos.Single().tdDataID > 0);
                game.Type("click PopupPanel/m_CancleBtn\nwait 1");
                Assert.Empty(MessageCell.rewardInfos);
                Assert.Equal("100", GameHarness.data.GetGems().ToString());
                Assert.Equal(0f, GameHarness.data.GetCashs());
                // The list can be null before any draw has been recorded, so null counts as empty.
                Assert.Empty(GameHarness.data.giftsLevelData.rewardInfoID ?? new List<int>());
                // A third shot ahead passes no box left untouched, so no reward is offered.
                Assert.DoesNotContain("[PopupPanel]", game.Type(SHOOT_AHEAD + "\nscreen"));
            }
        }

        [Fact]
        public void ATouchedBoxIsGoneWhenTheBallCrossesItAgain()
        {
            using (var game = StartAtGrade5())
            {
                // Box 1's reward is turned down; a shot back across the box finds nothing there.
                game.Type("click MainPanel/m_BtnRewardLevel\nwait 1\n" + SHOOT_AHEAD + "\nclick PopupPanel/m_CancleBtn\nwait 1");
                // Dragging the other way shoots along -z, back across box 1's spot.
                string back = game.Type("drag 360 400 360 640\nwait 5\nscreen");
                Assert.True(cannon.position.z < 10);
                Assert.DoesNotContain("Effect_Hardwall", back);
                Assert.DoesNotContain("[PopupPanel]", back);
            }
        }

        [Fact]
        public void AShotOffTheLaneBringsTheCannonBackAndTheBucketIsOutOfReach()
        {
            using (var game = StartAtGrade5())
            {
                game.Type("click MainPanel/m_BtnRewardLevel\nwait 1");
                Vector3 start = cannon.position;
                game.Type(SHOOT_ASIDE);
                // A shot off the lane returns the cannon to within 1.5 units of where it fired
                // from.
                Assert.InRange(Vector3.Distance(cannon.position, start), 0f, 1.5f);
                // A drag slightly left of centre still reaches box 1.
                Assert.Contains("+100 Coins", game.Type("drag 360 640 344 400\nwait 5\nscreen"));

                // A backward shot from close to the bucket's spot under the field scores nothing.
                Object.FindObjectOfType<LongLevelBall>().UpdatePos(new Vector3(0, 0, -190));
                Assert.DoesNotContain("CompleteGamingLevel", game.Type("click PopupPanel/m_EnterBtn\nwait 2\ndrag 360 400 360 640\nwait 5"));
                Assert.Equal(0, LevelMgr.S.levelProgress);
            }
        }

        [Fact]
        public void RevivedFromTheLastStopThenBackToAClassicLevelWithTheChosenBall()
        {
            using (var game = StartAtGrade5())
            {
                game.Type("click MainPanel/m_BtnRewardLevel\nwait 1");
                // Six lives were shown, so five missed shots do not yet empty them.
                for (int i = 0; i < 5; i++)
                {
                    Assert.DoesNotContain("[MyTipsPanel]", game.Type(SHOOT_ASIDE + "\nscreen"));
                }
                Assert.Contains("text MyTipsPanel/m_TxtTips \"The balls are used up.\"", game.Type(SHOOT_ASIDE + "\nscreen"));
                // The position after the sixth miss is the stop the revive must reuse.
                Vector3 lastStop = cannon.position;

                game.Type("click MyTipsPanel/m_BtnRevive\nwait 2");
                Assert.Equal(Define.LEVEL_LONG_LEVEL_HEALTH, LevelMgr.S.ballHealth);
                Assert.Null(UIMgr.S.FindPanel(UIID.MyTipsPanel));
                // Reviving keeps the cannon at its last stop instead of moving it to a revive
                // point.
                Assert.InRange(Vector3.Distance(cannon.position, lastStop), 0f, 1.5f);
                // The next shot moves the cannon on from where it stops, not back to the revive spot.
                game.Type(SHOOT_AHEAD);
                Assert.True(cannon.position.z > lastStop.z + 20);
                // After the revive restores health, one shot leaves 4.
                Assert.Equal(4, LevelMgr.S.ballHealth);

                string main = game.Type("click GamingPanel/m_BtnBack\nwait 1\nscreen");
                Assert.Contains("[MainPanel]", main);
                // The gift level has been used, so its button is no longer offered.
                Assert.DoesNotContain("m_BtnRewardLevel", main);
                game.Type("click MainPanel/m_BtnPlay\nwait 1");
                Assert.Equal(LevelMode.Classic, LevelMgr.S.levelMode);
                Assert.Null(Object.FindObjectOfType<LongLevelBall>());
                // The classic level builds the chosen ball, Fire by default.
                Assert.Equal("p_FireBall(Clone)", Object.FindObjectOfType<BallBase>().name);
            }
        }

        [Fact]
        public void ASkinWithNoBallRowPlaysAsTheBaseBallInAndAfterTheGiftLevel()
        {
            // The chosen skin's id has no row in the ball table.
            using (var game = StartAtGrade5(9))
            {
                game.Type("click MainPanel/m_BtnRewardLevel\nwait 1\n" + SHOOT_ASIDE + "\nclick GamingPanel/m_BtnBack\nwait 1\nclick MainPanel/m_BtnPlay\nwait 1");
                // The missing row makes the classic level fall back to the base ball prefab.
                Assert.Equal("p_BaseBall(Clone)", Object.FindObjectOfType<BallBase>().name);
                Assert.Contains("[sound] Effect_Bang", game.Type(SHOOT_ASIDE));
                // After one shot aside in the classic level, health reads 2.
                Assert.Equal(2, LevelMgr.S.ballHealth);
            }
        }

        [Fact]
        public void GiftsLevelDrawsEachRowOnceThenFallsBackTo2000Coins()
        {
            using (new GameHarness().Start())
            {
                GiftsLevelData gifts = GameHarness.data.giftsLevelData;
                var drawn = new List<int>();
                // Drawn on a device whose language writes decimals with a comma.
                CultureInfo culture = CultureInfo.CurrentCulture;
                // Under a culture that writes decimals with a comma, cash values from the table
                // must still be read as 0.5 and 0.2.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    // One draw for each table row, so the table should be used up at the end.
                    for (int i = 0; i < TDGiftsLevelTable.count; i++)
                    {
                        RewardInfo info = gifts.GetRandomRewardInfo();
                        drawn.Add(info.tdDataID);
                        MessageCell.Allocate().SetRewardInfo(info);
                        info.GetReward();
                        // GetReward runs twice on purpose; the cash total below still counts each
                        // row once, so the second call adds nothing.
                        info.GetReward();
                        // Taking the reward removes it from the pending list that SetRewardInfo
                        // added it to.
                        Assert.Empty(MessageCell.rewardInfos);
                    }
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
                // Ordering both sides makes the check order-free: every row id is drawn exactly
                // once.
                Assert.Equal(TDGiftsLevelTable.dataList.Select(r => r.id).OrderBy(id => id), drawn.OrderBy(id => id));
                // gifts_level.txt pays 0.5, 0.2 and 1 in cash.
                Assert.Equal(1.7f, GameHarness.data.GetCashs(), 3);
                // rewardInfoID keeps the rows in the order they were drawn.
                Assert.Equal(drawn, gifts.rewardInfoID);

                Ixberex.BigInteger gems = GameHarness.data.GetGems();
                // With every row drawn, the next draw is the fixed fallback of 2000 coins.
                RewardInfo fallback = gifts.GetRandomRewardInfo();
                Assert.Equal(RewardInfo.RewardType.Coins, fallback.rewardType);
                Assert.Equal(2000f, fallback.rewardNum);
                Assert.Equal(-1, fallback.tdDataID);
                fallback.GetReward();
                Assert.Equal((gems + 2000).ToString(), GameHarness.data.GetGems().ToString());
                // The fallback is not recorded, so the count stays equal to the number of table
                // rows.
                Assert.Equal(TDGiftsLevelTable.count, gifts.rewardInfoID.Count);
            }
        }
    }
}
