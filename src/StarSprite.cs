/*
 * On start, its Image twinkles through the shared looping shine, with a 0.8 second fade and a
 * random 0.1 to 1.7 second start delay.
 */
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;
using Ixberex;

namespace SydaTia.Game
{
    public class StarSprite : MonoBehaviour
    {
        private Image m_Image = null;
        // Use this for initialization
        void Start()
        {
            m_Image = GetComponent<Image>();
            Anim.PlayShine(m_Image, 0.8f, RandomHelper.Range(0.1f, 1.7f), RandomHelper.Range(0.9f, 1.2f));
        }
    }
}
