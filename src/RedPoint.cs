/*
 * RedPoint shows or hides a badge using a checker delegate, and re-runs the check whenever either
 * of two registered events fires. SimpleRedPoint instead sets a badge and count directly from a
 * number.
 */
using System;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RedPoint : MonoBehaviour
    {
        public delegate bool RedPointChecker();

        [SerializeField]
        private Image m_RedPoint;
        [SerializeField]
        private Text m_TxtCount;

        private int m_EnableEventID;
        private int m_DisableEventID;
        private RedPointChecker m_Checker;

        /// <summary>
        /// Calling this again replaces the earlier registration. Enum ids convert through
        /// IConvertible.ToInt32, and the checker is evaluated once right away so the badge is
        /// correct before any event arrives.
        /// </summary>
        public void StartChecker<T>(T enableEvent, T disableEvent, RedPointChecker checker) where T : IConvertible
        {
            UnRegisterEvent();
            if (m_RedPoint == null)
            {
                // Falls back to an Image on the same object when none was assigned.
                m_RedPoint = GetComponent<Image>();
            }
            m_EnableEventID = enableEvent.ToInt32(null);
            m_DisableEventID = disableEvent.ToInt32(null);
            m_Checker = checker;
            UpdateUI();
            EventSystem.S.Register(m_EnableEventID, OnEventCallback);
            EventSystem.S.Register(m_DisableEventID, OnEventCallback);
        }

        protected void OnDestroy()
        {
            UnRegisterEvent();
        }

        private void UnRegisterEvent()
        {
            // The ids stay 0 until StartChecker runs, so this check skips unregistering when
            // nothing was registered.
            if (m_EnableEventID > 0)
            {
                EventSystem.S.UnRegister(m_EnableEventID, OnEventCallback);
            }
            if (m_DisableEventID > 0)
            {
                EventSystem.S.UnRegister(m_DisableEventID, OnEventCallback);
            }
        }

        private void UpdateUI()
        {
            // A null checker hides the badge instead of throwing.
            if (m_Checker == null)
            {
                m_RedPoint.gameObject.SetActive(false);
                return;
            }
            m_RedPoint.gameObject.SetActive(m_Checker.Invoke());
        }

        /// <summary>
        /// Both events run the same check; the enable and disable ids only choose when the checker
        /// is asked again.
        /// </summary>
        private void OnEventCallback(int key, params object[] args)
        {
            UpdateUI();
        }
    }

    public class SimpleRedPoint : MonoBehaviour
    {
        [SerializeField]
        private Image m_RedPoint;
        [SerializeField]
        private Text m_TxtCount;

        /// <summary>
        /// A count of 0 or below hides the badge and the count text; the text is still updated.
        /// </summary>
        public void SetState(int count = 0)
        {
            m_RedPoint.gameObject.SetActive(count > 0);
            if (m_TxtCount != null)
            {
                m_TxtCount.gameObject.SetActive(count > 0);
                m_TxtCount.text = count.ToString();
            }
        }
    }
}
