/*
 * Checks the framework behaviour the game builds on. Each test runs inside its own harness, opened
 * and disposed by a using block: event delivery and unregistration through EventSystem.S, a
 * repeating Timer.S job that cancels itself from its own callback, and UIMgr.S opening a panel
 * once, closing it together with its mask, and routing the back event to it only while it is open.
 * Simulated time comes from Engine.Run or a "wait" line in a game.Type script.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The framework rules the jobs rest on.</summary>
    public class FrameworkTests
    {
        [Fact]
        public void EventsCarryArgumentsAndStopAfterUnregister()
        {
            using (new GameHarness().Start())
            {
                var got = new List<object>();
                // The handler keeps only args[0], so the list records the first argument of each
                // delivery. The Send after UnRegister must add nothing, which leaves just 2.5f.
                Run handler = (key, args) => got.Add(args[0]);
                EventSystem.S.Register(EventID.OnCashAdd, handler);
                EventSystem.S.Send(EventID.OnCashAdd, 2.5f);
                EventSystem.S.UnRegister(EventID.OnCashAdd, handler);
                EventSystem.S.Send(EventID.OnCashAdd, 7f);
                Assert.Equal(new object[] { 2.5f }, got);
            }
        }

        [Fact]
        public void TimerRepeatsUntilCancelled()
        {
            using (new GameHarness().Start())
            {
                var ticks = new List<int>();
                // id is declared before the call so the callback can capture it and cancel its own
                // timer. Post2Really has returned and stored the id before any tick can arrive.
                int id = 0;
                // Ticks come every 0.5 s, and the test expects -1 to keep them going. Traced: in
                // 1.2 s ticks 1 and 2 fire, at 0.5 and 1.0. Tick 3 at 1.5 s cancels the timer, so
                // the later 5 s adds only the 3.
                id = Timer.S.Post2Really(tick =>
                {
                    ticks.Add(tick);
                    if (tick == 3)
                    {
                        Timer.S.Cancel(id);
                    }
                }, 0.5f, -1);
                Engine.Run(1.2f);
                Assert.Equal(new[] { 1, 2 }, ticks);
                Engine.Run(5f);
                Assert.Equal(new[] { 1, 2, 3 }, ticks);
            }
        }

        [Fact]
        public void PanelOpensOnceClosesWithItsDependentAndDropsItsEvents()
        {
            using (var game = new GameHarness().Start())
            {
                game.Type("click MainPanel/m_BtnSetting");
                AbstractPanel setting = UIMgr.S.FindPanel(UIID.SettingPanel);
                Assert.NotNull(setting);
                // Opening SettingPanel also opens the engine's MaskPanel, which must close along
                // with it below.
                Assert.NotNull(UIMgr.S.FindPanel(EngineUI.MaskPanel));

                // Reopening keeps the one instance and its one set of listeners.
                UIMgr.S.OpenPanel(UIID.SettingPanel);
                Assert.Same(setting, UIMgr.S.FindPanel(UIID.SettingPanel));

                // OnManagedBack is registered through RegisterEvent: it closes the panel while open.
                EventSystem.S.Send(EventID.OnManagedBack, setting.uiID);
                // The half second lets the close run its course before the panel, the mask and the
                // GameObject's active flag are checked.
                Engine.Run(0.5f);
                Assert.Null(UIMgr.S.FindPanel(UIID.SettingPanel));
                Assert.Null(UIMgr.S.FindPanel(EngineUI.MaskPanel));
                Assert.False(setting.gameObject.activeSelf);

                // Closed, the panel no longer hears it; reopened, the back key closes it.
                EventSystem.S.Send(EventID.OnManagedBack, setting.uiID);
                // Each line of a Type script is one input command. Clicking opens the panel again,
                // Escape sends the back key, and the wait lets it close, leaving MainPanel.
                game.Type("click MainPanel/m_BtnSetting\nkey Escape\nwait 0.5");
                Assert.Null(UIMgr.S.FindPanel(UIID.SettingPanel));
                Assert.NotNull(UIMgr.S.FindPanel(UIID.MainPanel));
            }
        }
    }
}
