// Stand-in for the EasyTouch plug-in: one-finger touch events raised from the engine's mouse (button 0) each frame.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);

        /// <summary>The finger touched the screen (the frame the button went down).</summary>
        public static event TouchStartHandler On_TouchStart;
        /// <summary>Every frame the finger is down, the first one included (after On_TouchStart).</summary>
        public static event TouchDownHandler On_TouchDown;
        /// <summary>The finger left the screen.</summary>
        public static event TouchUpHandler On_TouchUp;

        private static Vector2 s_StartPosition;
        private static Vector2 s_LastPosition;

        static EasyTouch()
        {
            Engine.onBeforeFrame += OnFrame;
            Engine.onReset += OnReset;
        }

        private EasyTouch()
        {
        }

        private static void OnFrame()
        {
            Vector3 mouse = Input.mousePosition;
            Vector2 position = new Vector2(mouse.x, mouse.y);
            TouchStartHandler start = On_TouchStart;
            TouchDownHandler down = On_TouchDown;
            TouchUpHandler up = On_TouchUp;
            if (Input.GetMouseButtonDown(0))
            {
                s_StartPosition = position;
                s_LastPosition = position;
                Gesture gesture = MakeGesture(position);
                Guard(start == null ? null : (Action)(() => start(gesture)));
                Guard(down == null ? null : (Action)(() => down(gesture)));
            }
            else if (Input.GetMouseButton(0))
            {
                Gesture gesture = MakeGesture(position);
                Guard(down == null ? null : (Action)(() => down(gesture)));
            }
            if (Input.GetMouseButtonUp(0))
            {
                Gesture gesture = MakeGesture(position);
                Guard(up == null ? null : (Action)(() => up(gesture)));
            }
            s_LastPosition = position;
        }

        /// <summary>
        /// An error in one event's handlers is reported and does not stop the frame's other touch events.
        /// </summary>
        private static void Guard(Action call)
        {
            if (call == null)
            {
                return;
            }
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static Gesture MakeGesture(Vector2 position)
        {
            Gesture gesture = new Gesture();
            gesture.position = position;
            gesture.startPosition = s_StartPosition;
            gesture.deltaPosition = new Vector2(position.x - s_LastPosition.x, position.y - s_LastPosition.y);
            return gesture;
        }

        private static void OnReset()
        {
            On_TouchStart = null;
            On_TouchDown = null;
            On_TouchUp = null;
            s_StartPosition = Vector2.zero;
            s_LastPosition = Vector2.zero;
        }
    }
}
