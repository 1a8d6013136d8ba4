// Stand-in for the EasyTouch plug-in's Gesture: where the touch is; the stand-in has no UI hit test, so never over the UI.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>Screen pixels, as Input.mousePosition.</summary>
        public Vector2 position;
        public bool isOverGui;

        public bool IsOverUIElement()
        {
            return false;
        }
    }
}
