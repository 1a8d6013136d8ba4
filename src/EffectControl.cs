using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Lines drawn on the ground (the aim line, the last shot's line, the hint guide line) and
    /// effects spawned by name at a position.
    /// </summary>
    public class EffectControl : TMonoSingleton<EffectControl>
    {
        private Vector3 m_LineStart;
        private Vector3 m_LineEnd;

        private Vector3 m_TmpLineStart;
        private Vector3 m_TmpLineEnd;
        private bool m_HasTmpLine;

        private Vector3 m_GuideLineStart;
        private Vector3 m_GuideLineEnd;
        private bool m_HasGuideLine;
        private bool m_ShowGuideLine;

        #region Lines

        public void SetLinePoint(Vector3 start, Vector3 end)
        {
            m_LineStart = start;
            m_LineEnd = end;
        }

        public void GetLinePoint(ref Vector3 start, ref Vector3 end)
        {
            start = m_LineStart;
            end = m_LineEnd;
        }

        public void SwitchDirectionLine(bool on)
        {
        }

        /// <summary>
        /// Keeps the aim line of the shot just fired, to be shown again after a retry.
        /// </summary>
        public void SetTmpLinePoint()
        {
            m_TmpLineStart = m_LineStart;
            m_TmpLineEnd = m_LineEnd;
            m_HasTmpLine = true;
        }

        public void SwitchTmpLine(bool on)
        {
            if (on && m_HasTmpLine)
            {
                Debug.Log(string.Format("[effect] last shot line {0} -> {1}", Format(m_TmpLineStart), Format(m_TmpLineEnd)));
            }
        }

        public void SetGuideLinePoint(Vector3 start, Vector3 end)
        {
            m_GuideLineStart = start;
            m_GuideLineEnd = end;
            m_HasGuideLine = true;
            m_ShowGuideLine = false;
            SwitchGuideLine(true);
        }

        /// <summary>
        /// Shows the guide line only once its end points are known.
        /// </summary>
        public void SwitchGuideLine(bool on)
        {
            bool show = on && m_HasGuideLine;
            if (show && !m_ShowGuideLine)
            {
                Debug.Log(string.Format("[effect] guide line {0} -> {1}", Format(m_GuideLineStart), Format(m_GuideLineEnd)));
            }
            m_ShowGuideLine = show;
        }

        /// <summary>
        /// The tutorial words along the line (grade 0, stage 1).
        /// </summary>
        public void ShowLineWords()
        {
            Debug.Log("[effect] line words: drag back and let go to shoot");
        }

        #endregion

        #region Effects

        public ParticleCtrller PlayBingoEffect(Vector3 pos, string effectName)
        {
            return PlayEffect(string.IsNullOrEmpty(effectName) ? "Effect_Bingo" : effectName, pos);
        }

        public ParticleCtrller PlayBingoEffectBig(Vector3 pos)
        {
            return PlayEffect("Effect_BingoBig", pos);
        }

        public void PlayWordEffect(string word, Vector3 pos)
        {
            PlayEffect("Effect_Word_" + word, pos);
        }

        public void PlayHitEffect(Vector3 pos)
        {
            PlayEffect("Effect_Hit", pos);
        }

        /// <summary>
        /// Loads the effect prefab by name (a blank placeholder when it has no art) at pos; it
        /// removes itself after its life time.
        /// </summary>
        private ParticleCtrller PlayEffect(string effectName, Vector3 pos)
        {
            GameObject prefab = Resources.Load<GameObject>(effectName);
            GameObject effect = Instantiate(prefab, transform);
            effect.name = effectName;
            effect.transform.position = pos;
            effect.SetActive(true);

            return effect.AddMissingComponent<ParticleCtrller>();
        }

        #endregion

        private static string Format(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", v.x, v.y, v.z);
        }
    }
}
