using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Tests
{
    /// <summary>A guide step, run as a guide's runner runs it.</summary>
    public class GuideTests
    {
        [Fact]
        public void ScreenTouchStepEndsAtTheFirstTouchAndReportsOnce()
        {
            using (var game = new GameHarness().Start())
            {
                int finished = 0;
                AbstractGuideCommand step = new ScreenTouchCommand();
                step.SetParam(null);
                step.StartStep(command => finished++);
                Assert.Equal(0, finished);

                game.Type("drag 360 640 360 600");
                Assert.Equal(1, finished);
                game.Type("drag 360 640 360 600");
                Assert.Equal(1, finished);
            }
        }
    }
}
