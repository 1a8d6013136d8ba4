/*
 * Configures the app through overrides of AbstractApplicationMgr<ApplicationMgr>: frame rate and
 * vSync, DOTween defaults and SDK setup, a screen that never sleeps, and a hand-off to GameMgr to
 * start the game.
 */
using UnityEngine;
using Ixberex;
using Firebase.Messaging;

namespace SydaTia.Game
{
    [TMonoSingletonAttribute("[App]/ApplicationMgr")]
    public class ApplicationMgr : AbstractApplicationMgr<ApplicationMgr>
    {
        protected override void InitThirdLibConfig()
        {
            //目标帧率最大值设置
            Application.targetFrameRate = 45;
            // vSync is turned off because Unity ignores targetFrameRate while vSyncCount is
            // non-zero.
            QualitySettings.vSyncCount = 0;

            //Dotween初始设置
            DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.ErrorsOnly);
            // Linear becomes the ease for any tween that does not set its own.
            DG.Tweening.DOTween.defaultEaseType = DG.Tweening.Ease.Linear;

            SDKMgr.S.Init();
        }

        private void InitSDK()
        {
            FacebookSocialAdapter.S.Init();

            DataAnalysisMgr.S.Init();
            BuglyMgr.S.Init();
            AdsMgr.S.Init();
            SocialMgr.S.Init();
        }

        protected override void InitAppEnvironment()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        protected override void StartGame()
        {
            GameMgr.S.InitGameMgr();
        }
    }
}
