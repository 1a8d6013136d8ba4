/*
 * Holds a public OK button reference for a guide word item, with an OnShow hook whose body is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideWordItem : MonoBehaviour
    {
        public Button buttonOk;
        public void OnShow()
        {
        }
    }
}
