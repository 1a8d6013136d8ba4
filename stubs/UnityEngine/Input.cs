// Stand-in for Unity's engine: Input, KeyCode and Screen, fed by the host instead of a device.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        J = 106,
        R = 114,
    }

    /// <summary>
    /// Read by the game during a frame. The host sets the state before the frame with SetMouse and
    /// PressKey; the down and up edges compare with the state of the frame before and move on in
    /// Engine.onAfterFrame.
    /// </summary>
    public static class Input
    {
        private static bool s_Hooked;
        private static Vector3 s_MousePosition;
        private static bool s_Mouse;
        private static bool s_MouseBefore;
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return s_Mouse;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_Mouse && !s_MouseBefore;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !s_Mouse && s_MouseBefore;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key) && !s_KeysBefore.Contains(key);
        }

        /// <summary>Stand-in only: the pointer (touch or mouse button 0) for the coming frames.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            Hook();
            s_MousePosition = position;
            s_Mouse = pressed;
        }

        /// <summary>Stand-in only: the key is down for the next frame and released after it.</summary>
        public static void PressKey(KeyCode key)
        {
            Hook();
            s_Keys.Add(key);
        }

        private static void Hook()
        {
            if (s_Hooked)
                return;
            s_Hooked = true;
            Engine.onAfterFrame += EndFrame;
            Engine.onReset += Clear;
        }

        private static void EndFrame()
        {
            s_MouseBefore = s_Mouse;
            s_KeysBefore.Clear();
            s_KeysBefore.UnionWith(s_Keys);
            s_Keys.Clear();
        }

        private static void Clear()
        {
            s_MousePosition = Vector3.zero;
            s_Mouse = false;
            s_MouseBefore = false;
            s_Keys.Clear();
            s_KeysBefore.Clear();
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        public static int sleepTimeout { get; set; }
    }
}
