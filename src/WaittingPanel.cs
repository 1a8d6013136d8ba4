/*
 * Loading spinner panel: on UI init the loading image starts an endless rotation tween, one full
 * turn every 5 s; open and close only call the base.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class WaittingPanel : AbstractPanel
    {
        [SerializeField]
        Image m_ImgLoading;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            // FastBeyond360 makes 360 a full turn rather than no turn, and SetLoops(-1) repeats it
            // forever.
            m_ImgLoading.transform.DOLocalRotate(new Vector3(0, 0, 360), 5, RotateMode.FastBeyond360).SetLoops(-1);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        void OnClickClose()
        {
        }
    }
}
