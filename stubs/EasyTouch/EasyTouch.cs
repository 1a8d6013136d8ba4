// Stand-in for the EasyTouch plug-in: one-finger touch events raised from the engine's mouse (button 0) each frame.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public static class EasyTouch
    {
        /// <summary>The finger touched the screen (the frame the button went down).</summary>
        public static event Action<Gesture> On_TouchStart;
        /// <summary>Every frame the finger is down, the first one included (after On_TouchStart).</summary>
        public static event Action<Gesture> On_TouchDown;
        /// <summary>The finger left the screen.</summary>
        public static event Action<Gesture> On_TouchUp;

        static EasyTouch()
        {
            Engine.onBeforeFrame += OnFrame;
            Engine.onReset += OnReset;
        }

        private static void OnFrame()
        {
            Vector3 mouse = Input.mousePosition;
            Vector2 position = new Vector2(mouse.x, mouse.y);
            Action<Gesture> start = On_TouchStart;
            Action<Gesture> down = On_TouchDown;
            Action<Gesture> up = On_TouchUp;
            if (Input.GetMouseButtonDown(0))
            {
                Raise(start, position);
                Raise(down, position);
            }
            else if (Input.GetMouseButton(0))
            {
                Raise(down, position);
            }
            if (Input.GetMouseButtonUp(0))
            {
                Raise(up, position);
            }
        }

        /// <summary>
        /// An error in one event's handlers is reported and does not stop the frame's other touch events.
        /// </summary>
        private static void Raise(Action<Gesture> handlers, Vector2 position)
        {
            if (handlers == null)
            {
                return;
            }
            Gesture gesture = new Gesture();
            gesture.position = position;
            try
            {
                handlers(gesture);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void OnReset()
        {
            On_TouchStart = null;
            On_TouchDown = null;
            On_TouchUp = null;
        }
    }
}
