// Stand-in for Unity's engine: Input, KeyCode and Screen, fed by the host instead of a device.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }

    /// <summary>
    /// Read by the game during a frame. The host sets the state before the frame with SetMouse,
    /// PressKey and SetKey; the down and up edges compare with the state of the frame before
    /// and move on in Engine.onAfterFrame.
    /// </summary>
    public static class Input
    {
        private static bool s_Hooked;
        private static Vector3 s_MousePosition;
        private static bool s_Mouse;
        private static bool s_MouseBefore;
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysBefore = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_ReleaseAfterFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static bool anyKey
        {
            get { return s_Keys.Count > 0 || s_Mouse; }
        }

        public static bool anyKeyDown
        {
            get
            {
                if (s_Mouse && !s_MouseBefore)
                    return true;
                foreach (var key in s_Keys)
                {
                    if (!s_KeysBefore.Contains(key))
                        return true;
                }
                return false;
            }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_Mouse;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Mouse && !s_MouseBefore;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !s_Mouse && s_MouseBefore;
        }

        public static bool GetKey(KeyCode key)
        {
            return key == KeyCode.Mouse0 ? GetMouseButton(0) : s_Keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Mouse0 ? GetMouseButtonDown(0) : s_Keys.Contains(key) && !s_KeysBefore.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == KeyCode.Mouse0 ? GetMouseButtonUp(0) : !s_Keys.Contains(key) && s_KeysBefore.Contains(key);
        }

        /// <summary>Stand-in only: the pointer (touch or mouse button 0) for the coming frames.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            Hook();
            s_MousePosition = position;
            s_Mouse = pressed;
        }

        /// <summary>Stand-in only: holds or releases a key until told otherwise.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            Hook();
            if (held)
                s_Keys.Add(key);
            else
                s_Keys.Remove(key);
            s_ReleaseAfterFrame.Remove(key);
        }

        /// <summary>Stand-in only: the key is down for the next frame and released after it.</summary>
        public static void PressKey(KeyCode key)
        {
            Hook();
            s_Keys.Add(key);
            s_ReleaseAfterFrame.Add(key);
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
            s_Keys.ExceptWith(s_ReleaseAfterFrame);
            s_ReleaseAfterFrame.Clear();
        }

        private static void Clear()
        {
            s_MousePosition = Vector3.zero;
            s_Mouse = false;
            s_MouseBefore = false;
            s_Keys.Clear();
            s_KeysBefore.Clear();
            s_ReleaseAfterFrame.Clear();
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

        public static float dpi
        {
            get { return 320; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
