/*
 * Trigger on a level's goal that finishes the level when a ball enters it. A hit plays sounds and
 * effects, records the effects with LevelMgr, resets and locks the ball and hides the body. A
 * coroutine then waits two seconds, sends OnLevelComplete if gameplay is still running, and shows
 * the body again. SaveGuideInfo stores the current aim line's two points under the current level
 * prefab name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BingoChecker : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_ObjBody;

        GuideInfo info = new GuideInfo();
        void Start()
        {
        }

        void OnTriggerEnter(Collider other)
        {
            BallBase ball = other.GetComponent<BallBase>();

            if (ball != null)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("sfx_levelup");

                TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Bang");

                TMonoSingleton<EffectControl>.S.PlayWordEffect("bang", base.transform.position);

                // A hit also sends OnPassLevel, but only at this tutorial stage.
                if (TSingleton<LevelMgr>.S.levelProgress == LevelMgr.LevelProgress.EZ_Tutorial_Finished)
                {
                    TSingleton<EventSystem>.S.Send(EventID.OnPassLevel);
                }

                    m_ObjBody.SetActive (false);

                // The bingo effect is placed under the ball at y = 0 and uses the ball's boomName,
                // which is null for skins with no table row.
                TSingleton<LevelMgr>.S.RecordPlayingEff(
                    TMonoSingleton<EffectControl>.S.PlayBingoEffect(
                    new Vector3(ball.transform.position.x, 0, ball.transform.position.z),
                    ball.boomName));

                ball.Reset(false);
                ball.CtrlLock = true;

                TSingleton<LevelMgr>.S.RecordPlayingEff(
                    TMonoSingleton<EffectControl>.S.PlayBingoEffectBig(
                    new Vector3(base.transform.position.x, 0, base.transform.position.z)));

                TMonoSingleton<GameCamMgr>.S.ShakeExtraOnce(0.5f, 6f, 0.3f);

                StartCoroutine(CompleteLevel(2));
            }
        }

        IEnumerator CompleteLevel(float sec)
        {
            yield return new WaitForSeconds(sec);

            // If play stopped during the wait no completion is sent, but the body is still shown
            // again.
            if (TMonoSingleton<GameplayMgr>.S.isPlaying)
            {
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnLevelComplete, true);
            }

            m_ObjBody.SetActive(true);
        }

        void SaveGuideInfo()
        {
            info = new GuideInfo();

            Vector3 pos1 = Vector3.zero;
            Vector3 pos2 = Vector3.zero;

            TMonoSingleton<EffectControl>.S.GetLinePoint(ref pos1, ref pos2);

            // Each point is stored as comma-joined x, y and z, e.g. (1.5, 0, -2) becomes
            // "1.5,0,-2".
            info.Position1 = string.Format("{0},{1},{2}", pos1.x, pos1.y, pos1.z);
            info.Position2 = string.Format("{0},{1},{2}", pos2.x, pos2.y, pos2.z);

            GuideInfoHelper.SaveGuideInfo(TSingleton<LevelMgr>.S.LevelPrefabName, info);
        }
    }
}
