/*
 * Shows a row of life icons: Show turns on the first count entries of m_ObjLifes, turns off the
 * rest and pops the row in with a 0.3 s back-eased scale from zero. Hide shrinks it to zero, by
 * tween or at once, and Awake starts at zero so nothing shows before Show.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class BallLifeHandler : WorldUIBindPos
    {
        [SerializeField]
        private List<GameObject> m_ObjLifes;

        private void Awake()
        {
            transform.localScale = Vector3.zero;
        }

        public void Show(int count)
        {
            for(int i = 0; i < m_ObjLifes.Count; i++)
            {
                // A count of zero or below hides every icon; a count above the list size shows
                // them all.
                if(i < count)
                {
                    m_ObjLifes[i].SetActive(true);
                }
                else
                {
                    m_ObjLifes[i].SetActive(false);
                }
            }
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }

        public void Hide(bool instant = false)
        {
            if (instant)
            {
                // A running Show tween would otherwise scale the row back up.
                transform.DOKill();
                transform.localScale = Vector3.zero;
            }
            else
            {
                transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack);
            }
        }
    }
}
