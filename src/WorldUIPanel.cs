using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// UI over the play field, opened once at start: the ball's lives, the drag circle, the
    /// first-grade drag hint and the tutorial bubbles.
    /// </summary>
    public class WorldUIPanel : AbstractPanel
    {
        private static WorldUIPanel m_Instance;

        [SerializeField] private BallLifeHandler m_BallLife;
        [SerializeField] private Text m_TxtBallLife;
        [SerializeField] private Transform m_CtrlCircle;
        [SerializeField] private Text m_TxtGuide;
        [SerializeField] private Text m_TxtBoxGuide;

        private Vector2 m_CtrlStartPos;
        private bool m_CustomVisible = true;
        private List<GameObject> m_HiddenChildren = new List<GameObject>();

        public static WorldUIPanel S
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// false hides everything shown here (while the lottery is open); true shows it again.
        /// </summary>
        public bool customVisibleFlag
        {
            get { return m_CustomVisible; }
            set
            {
                if (m_CustomVisible == value)
                {
                    return;
                }
                m_CustomVisible = value;
                if (!value)
                {
                    m_HiddenChildren.Clear();
                    for (int i = 0; i < transform.childCount; ++i)
                    {
                        GameObject child = transform.GetChild(i).gameObject;
                        if (child.activeSelf)
                        {
                            m_HiddenChildren.Add(child);
                            child.SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_HiddenChildren.Count; ++i)
                    {
                        m_HiddenChildren[i].SetActive(true);
                    }
                    m_HiddenChildren.Clear();
                }
            }
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Instance = this;

            m_TxtBallLife.gameObject.SetActive(false);
            m_CtrlCircle.gameObject.SetActive(false);
            m_TxtGuide.gameObject.SetActive(false);
            m_TxtBoxGuide.gameObject.SetActive(false);

            // Leaving the level takes its hints away with it.
            TSingleton<EventSystem>.S.Register(EventID.OnBack, (key, param) => HideGuide());
        }

        #region Ball life

        public void SetBallLife(Transform target, int count)
        {
            m_BallLife.SetTarget(target);
            m_BallLife.Show(count);
            m_TxtBallLife.text = string.Format("Lives x{0}", count);
            m_TxtBallLife.gameObject.SetActive(true);
        }

        public void HideBallLife(bool instant)
        {
            m_BallLife.Hide(instant);
            m_TxtBallLife.gameObject.SetActive(false);
        }

        #endregion

        #region Drag circle

        public void SetCtrlCircle(Vector2 screenPos)
        {
            m_CtrlStartPos = screenPos;
            m_CtrlCircle.position = new Vector3(screenPos.x, screenPos.y, 0);
            m_CtrlCircle.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the circle. The release counts as a shot when it is farther than
        /// Define.CTRL_EXIT_RANG pixels from where the touch began.
        /// </summary>
        public bool HideCtrlCircle(Vector2 screenPos)
        {
            m_CtrlCircle.gameObject.SetActive(false);
            return Vector2.Distance(m_CtrlStartPos, screenPos) > Define.CTRL_EXIT_RANG;
        }

        #endregion

        #region Guide

        /// <summary>
        /// The first grade's drag hint; the argument is unused (callers pass null).
        /// </summary>
        public void SetGuide(object guide)
        {
            m_TxtGuide.text = "Drag back and let go to shoot!";
            m_TxtGuide.gameObject.SetActive(true);
        }

        /// <summary>
        /// Any touch hides the drag hint and the tutorial bubble.
        /// </summary>
        public void HideGuide()
        {
            m_TxtGuide.gameObject.SetActive(false);
            m_TxtBoxGuide.gameObject.SetActive(false);
        }

        public void ShowBoxGuide(Vector3 worldPos, string text, Vector3 offset)
        {
            m_TxtBoxGuide.text = text;
            m_TxtBoxGuide.transform.position = worldPos + offset;
            m_TxtBoxGuide.gameObject.SetActive(true);
        }

        #endregion
    }
}
