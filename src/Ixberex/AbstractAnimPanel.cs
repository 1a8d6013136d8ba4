using DG.Tweening;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel that scales in on every open and scales out through HideSelfWithAnim; subclasses
    /// close themselves in OnPanelHideComplete.
    /// </summary>
    public abstract class AbstractAnimPanel : AbstractPanel
    {
        private const float ShowDuration = 0.2f;
        private const float HideDuration = 0.15f;
        private const float ShowStartScale = 0.8f;

        /// <summary>Bumped by every animation start and by closing, so a stale callback does nothing.</summary>
        private int m_AnimSerial;
        private bool m_IsHiding;

        protected virtual void OnPanelShowBegin()
        {
        }

        protected virtual void OnPanelHideBegin()
        {
        }

        protected virtual void OnPanelHideComplete()
        {
        }

        /// <summary>
        /// Plays the hide animation, then OnPanelHideComplete. Ignored while closed or already
        /// hiding.
        /// </summary>
        public void HideSelfWithAnim()
        {
            if (!isOpen || m_IsHiding)
            {
                return;
            }
            m_IsHiding = true;
            int serial = ++m_AnimSerial;
            transform.DOKill();
            OnPanelHideBegin();
            transform.DOScale(Vector3.zero, HideDuration).SetEase(Ease.InBack).OnComplete(() =>
            {
                if (serial != m_AnimSerial)
                {
                    return;
                }
                m_IsHiding = false;
                OnPanelHideComplete();
            });
        }

        internal override void OnOpened()
        {
            m_IsHiding = false;
            m_AnimSerial++;
            transform.DOKill();
            transform.localScale = Vector3.one * ShowStartScale;
            OnPanelShowBegin();
            transform.DOScale(Vector3.one, ShowDuration).SetEase(Ease.OutBack);
        }

        internal override void OnClosing()
        {
            m_IsHiding = false;
            m_AnimSerial++;
        }
    }
}
