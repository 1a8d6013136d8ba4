/*
 * Drives guide steps directly, the way a guide's runner does: SetParam, then StartStep with a
 * completion callback, then EndStep when the runner moves on. The callback bumps a counter, so
 * each test can check how often a step reports. A touch step reports exactly once, at the first
 * touch; it reports nothing once ended; a scroll step never reports by itself. Input arrives as
 * game.Type scripts, and simulated time as "wait" lines.
 */
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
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
                // This touch step is given no parameters and is started without any.
                step.SetParam(null);
                step.StartStep(command => finished++);
                Assert.Equal(0, finished);

                // A short drag from screen position (360, 640) up to (360, 600) is the touch. The
                // second drag must not report again.
                game.Type("drag 360 640 360 600");
                Assert.Equal(1, finished);
                game.Type("drag 360 640 360 600");
                Assert.Equal(1, finished);
            }
        }

        [Fact]
        public void ScreenTouchStepEndedByTheRunnerReportsNoLaterTouch()
        {
            using (var game = new GameHarness().Start())
            {
                int finished = 0;
                AbstractGuideCommand step = new ScreenTouchCommand();
                step.SetParam(null);
                step.StartStep(command => finished++);
                // Ending the step before any touch must detach it, so the drag below reaches no
                // callback.
                step.EndStep();

                game.Type("drag 360 640 360 600");
                Assert.Equal(0, finished);
            }
        }

        [Fact]
        public void ScrollStepScrollsItsListToTheTargetUntilTheRunnerEndsIt()
        {
            using (var game = new GameHarness().Start())
            {
                GameObject list = new GameObject("List");
                list.AddComponent<RectTransform>();
                ScrollRect scrollRect = list.AddComponent<ScrollRect>();

                int finished = 0;
                AbstractGuideCommand step = new ScrollMoveCommand();
                // The runner's parameters are a finder for the list's node and the target as text.
                // "0.25" must end up as the ScrollRect's verticalNormalizedPosition.
                step.SetParam(new object[] { new NodeFinder(list.transform), "0.25" });
                step.StartStep(command => finished++);
                // One simulated second lets the scroll reach its target. The step still has not
                // reported, and EndStep must not report either.
                game.Type("wait 1");
                Assert.Equal(0.25f, scrollRect.verticalNormalizedPosition);
                Assert.Equal(0, finished);

                step.EndStep();
                Assert.Equal(0, finished);
            }
        }

        /// <summary>The runner's finder: the node the guide's data names.</summary>
        private sealed class NodeFinder : IUINodeFinder
        {
            private readonly Transform m_Node;

            public NodeFinder(Transform node)
            {
                m_Node = node;
            }

            /// <summary>
            /// search is ignored; the node given to the constructor is always returned.
            /// </summary>
            public Transform FindNode(bool search)
            {
                return m_Node;
            }
        }
    }
}
