/*
 * Tip bubble for the wheel: ShowDes fades the background, figure, arrow and text in from clear
 * over 0.3 s with the current line of m_PreDeses. When the text fade ends, UpateWords moves to the
 * next line and fades everything out after a 1 s pause. A pointer press fades it out at once.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace SydaTia.Game
{
    public class WheelDesCtrller : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField]
        private Text m_TxtDes;

        [SerializeField]
        private Image m_ImgBg;

        [SerializeField]
        private Image m_ImgMan;

        [SerializeField]
        private Image m_ImgArrow;

        private List<string> m_PreDeses = new List<string>()
        {
            "Something extra special you might like!",
            "Play lucky games to win real rewards!"
        };

        /// <summary>
        /// Static, so all instances share the position and it survives reopening; it stops at the
        /// last line, so the first show says the first line and every later show repeats the
        /// second.
        /// </summary>
        private static int m_DesIndex = 0;

        float m_Duration = 0.3f;

        void Awake()
        {
            m_ImgBg.gameObject.SetActive(false);
        }

        public void ShowDes()
        {
            // Colors are cleared before the background is activated, so no earlier color flashes
            // for a frame.
            m_TxtDes.color = Color.clear;
            m_ImgBg.color = Color.clear;
            m_ImgMan.color = Color.clear;
            m_ImgArrow.color = Color.clear;
            m_ImgBg.gameObject.SetActive(true);

            m_TxtDes.text = m_PreDeses[m_DesIndex];
            m_ImgBg.DOColor(Color.white, m_Duration);
            m_ImgMan.DOColor(Color.white, m_Duration);
            m_ImgArrow.DOColor(Color.white, m_Duration);
            m_TxtDes.DOColor(Color.white, m_Duration).OnComplete(UpateWords);

            TMonoSingleton<AudioMgr>.S.PlaySoundSingleton("Effect_Guide");
        }

        private void HideDes(float delay = 0)
        {
            // Killing the tweens stops a running fade-in, so a tap during it also skips UpateWords
            // and the line does not advance.
            m_ImgBg.DOKill();
            m_ImgMan.DOKill();
            m_ImgArrow.DOKill();
            m_TxtDes.DOKill();
            m_ImgBg.DOColor(Color.clear, m_Duration).SetDelay(delay);
            m_ImgMan.DOColor(Color.clear, m_Duration).SetDelay(delay);
            m_ImgArrow.DOColor(Color.clear, m_Duration).SetDelay(delay);
            // Once the text has faded, the background is turned off and OnPanelUpdate is sent.
            m_TxtDes.DOColor(Color.clear, m_Duration).SetDelay(delay).OnComplete(()=> {
                m_ImgBg.gameObject.SetActive(false);
                TSingleton<EventSystem>.S.Send(EngineEventID.OnPanelUpdate);
            });
        }

        private void UpateWords()
        {
            m_DesIndex++;
            if (m_DesIndex > m_PreDeses.Count - 1)
            {
                m_DesIndex = m_PreDeses.Count - 1;
            }
            HideDes(1);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            HideDes();
        }
    }
}
