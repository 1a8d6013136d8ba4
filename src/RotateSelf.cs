/*
 * Spins its object one full turn about local Z every 0.5 seconds without end. m_Anim blocks a
 * second start, and EndRotate kills all tweens on the transform.
 */
using DG.Tweening;
using UnityEngine;

public class RotateSelf : MonoBehaviour {

    Tweener m_Anim;
    public void StartRotate () {
        if (m_Anim == null) {
            m_Anim = transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetLoops(-1);
        }
    }
    public void EndRotate()
    {
        if (m_Anim != null) {
            transform.DOKill();
            m_Anim = null;
        }
    }
}
