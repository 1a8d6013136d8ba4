/*
 * Checks start-up: a fresh start shows MainPanel, and a second harness given the first one's
 * saveDir restores gems and the sound setting from the JSON files written by Quit. Another test
 * restarts on one save under two cultures. A third reads a tab-separated table with a missing
 * column directly through DataStreamReader and TDWheel.
 */
using System.Globalization;
using System.IO;
using System.Text;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsMainPanelAndTheSaveComesBack()
        {
            string dir;
            using (var game = new GameHarness().Start())
            {
                // saveDir is kept so the second harness below reopens the same save files.
                dir = game.saveDir;
                // Tables parse once per process, so whichever test starts first prints their lines.
                Assert.True(TDBallTable.count > 0);
                Assert.Equal(8, TDWheelTable.count);
                string screen = game.Screen();
                Assert.Contains("[MainPanel]", screen);
                Assert.Contains("button MainPanel/m_BtnPlay", screen);

                game.Type("click MainPanel/m_BtnSetting\nclick SettingPanel/m_ToggleSound");
                PlayerInfoMgr.AddGems(1234);
                // Quit writes both save files checked next, and the second harness reads them
                // back.
                game.Quit();
                Assert.True(File.Exists(Path.Combine(dir, "GameData.json")));
                Assert.True(File.Exists(Path.Combine(dir, "PlayerPrefs.json")));
            }

            using (var game = new GameHarness(saveDir: dir).Start())
            {
                Assert.Equal("1234", GameHarness.data.GetGems().ToString());
                // The single click on m_ToggleSound turned sound off, and that setting survives
                // the restart.
                Assert.False(AudioMgr.S.isSoundEnable);
                Assert.Contains("toggle SettingPanel/m_ToggleSound off", game.Type("click MainPanel/m_BtnSetting\nscreen"));
            }
        }

        [Fact]
        public void StartsInChineseAndAgainInEnglishOnTheSameSave()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            string dir;
            try
            {
                // CurrentCulture is changed for the running thread, so the finally block restores
                // it for later tests.
                CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
                using (var game = new GameHarness().Start())
                {
                    dir = game.saveDir;
                    Assert.Contains("[MainPanel]", game.Screen());
                    game.Quit();
                }

                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                using (var game = new GameHarness(saveDir: dir).Start())
                {
                    Assert.Contains("[MainPanel]", game.Screen());
                    // Restarting in English on the save written under Chinese culture reads a pass
                    // day of 0.
                    Assert.Equal(0, GameHarness.data.GetPassDay());
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TableWithAMissingColumnLoadsTheRest()
        {
            // A header row plus two rows, where the second row leaves Amount and WheelCount empty.
            string file = "Id\tAmount\tWheelCount\n4\t250\t3/9\n5\t\t\n";
            var reader = new DataStreamReader(Encoding.UTF8.GetBytes(file));
            // GetFieldIndex maps TDWheel's expected headers onto this file's columns, and the file
            // has no column for the handler name.
            int[] index = reader.GetFieldIndex(TDWheel.GetFieldHeadIndex());
            Assert.Equal(2, reader.GetRowCount());

            var first = new TDWheel();
            // Each ReadRow consumes the next row in order, so first gets id 4 and second gets id
            // 5.
            first.ReadRow(reader, index);
            first.Reset();
            var second = new TDWheel();
            second.ReadRow(reader, index);

            Assert.Equal(4, first.id);
            Assert.Equal(250, first.amount);
            // The cell 3/9 is split on the slash into the list 3, 9.
            Assert.Equal(new[] { 3, 9 }, first.LstWheelCount);
            // The header missing from the file leaves handlerName null, while the empty Amount
            // cell in the second row reads as 0.
            Assert.Null(first.handlerName);
            Assert.Equal(5, second.id);
            Assert.Equal(0, second.amount);
        }
    }
}
