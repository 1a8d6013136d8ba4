/*
 * Fills one wheel slice from a TDWheel row: amount text, plus an icon found through the owning
 * panel's FindSprite and sized to its native size.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WheelObjBase : MonoBehaviour
    {
        [SerializeField]
        private Text m_TxtDes;

        [SerializeField]
        private Image m_ImgIcon;

        [SerializeField]
        private Image m_ImgTxt;

        public void UpdateUI(TDWheel tdWheel, WheelPanel panel)
        {
            float amount = tdWheel.amount;
            // Dollar rows store cents: an amount of 250 becomes 2.5 and shows as "$2.5".
            if (tdWheel.titleIcon.Contains("Dollar"))
            {
                amount /= 100;
                m_TxtDes.text = string.Format("${0}", amount);
            }
            else
            {
                m_TxtDes.text = string.Format("{0}", amount);
            }

            m_ImgIcon.sprite = panel.FindSprite(tdWheel.desIcon);
            m_ImgIcon.SetNativeSize();
        }
    }
}
