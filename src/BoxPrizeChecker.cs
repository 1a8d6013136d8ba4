/*
 * Prize box that appears above a given point and spins and bobs until a ball touches it. It then
 * plays a short grab animation and opens the box prize panel with its prize id. m_Showed gates the
 * trigger, and each ShowBox restores the body's starting local transform captured in Awake.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class BoxPrizeChecker : MonoBehaviour
    {
        [SerializeField]
        private Transform m_Body;
        Vector3 m_InitPos;
        Vector3 m_InitAngle;
        Vector3 m_InitScale;

        bool m_Showed = false;

        private int m_PrizeId = -1;

        void Awake()
        {
            m_InitPos = m_Body.localPosition;
            m_InitAngle = m_Body.localEulerAngles;
            m_InitScale = m_Body.localScale;
        }

        public void ShowBox(Vector3 pos, int prizeId)
        {
            // The box hovers at world y = 3 over the given x and z.
            transform.position = new Vector3(pos.x, 3, pos.z);
            m_Showed = true;
            // Reset clears m_PrizeId, so the id has to be stored after it.
            Reset();

            // Endless 90° turns of one second each add up to a steady spin, while the body bobs to
            // local y 0.3 and back every second.
            m_Body.DOLocalRotate(Vector3.up * 90, 1, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
            m_Body.DOLocalMoveY(0.3f, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            m_PrizeId = prizeId;

        }


        public void HideBox()
        {
            m_Showed = false;
            m_Body.DOKill(false);

            transform.position = Vector3.one * -5000;
        }

        void Reset()
        {
            m_PrizeId = -1;
            m_Body.DOKill(false);
            m_Body.localPosition = m_InitPos;
            m_Body.localEulerAngles = m_InitAngle;
            m_Body.localScale = m_InitScale;
        }

        void OnTriggerEnter(Collider other)
        {
            if (!m_Showed)
            {
                return;
            }

            BallBase ball = other.GetComponent<BallBase>();
            if (ball != null)
            {
                // Cleared first so further contacts during the animation are ignored.
                m_Showed = false;
                m_Body.DOKill(false);
                m_Body.DOLocalRotate(Vector3.up * 360, 0.3f, RotateMode.FastBeyond360);
                m_Body.DOScale(m_InitScale * 1.1f, 0.3f).SetEase(Ease.OutBounce).OnComplete(() =>
                {
                    // After a 0.3 s spin and a bounce to 110% scale, the body flies to world (0,
                    // 10, -7) in 0.2 s before the panel opens.
                    m_Body.DOMove(new Vector3(0, 10, -7), 0.2f, false)
                        .OnComplete(() =>
                            {
                                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.LevelBoxPrizePanel, null, m_PrizeId);
                        // Only the body is parked; the next ShowBox puts it back at its captured
                        // local position.
                        m_Body.position =  Vector3.one * -5000;
                        m_PrizeId = -1;
                            });
                });
            }
        }
    }
}
