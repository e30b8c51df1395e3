// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // State is set by the host (Host.SetMouse / SetTouches / PressKey) and stays until it changes it.
    // As on a phone, touch 0 drives the mouse functions unless the host runs as the editor.
    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool mouseHeld, prevHeld;
        internal static Touch[] touches = new Touch[0];
        internal static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        internal static void Clear()
        {
            mouse = Vector3.zero;
            mouseHeld = prevHeld = false;
            touches = new Touch[0];
            keysPressed.Clear();
            keysUp.Clear();
        }

        static bool TouchDrives => !Application.isEditor && touches.Length > 0;
        static bool TouchHeld(Touch t) => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
        internal static bool Held => TouchDrives ? TouchHeld(touches[0]) : mouseHeld;

        public static Vector3 mousePosition => TouchDrives ? (Vector3)touches[0].position : mouse;
        public static int touchCount => Application.isEditor ? 0 : touches.Length;
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }

        public static bool GetMouseButton(int button) => button == 0 && Held;
        public static bool GetMouseButtonDown(int button)
        {
            if (button != 0) return false;
            return TouchDrives ? touches[0].phase == TouchPhase.Began : mouseHeld && !prevHeld;
        }
        public static bool GetMouseButtonUp(int button)
        {
            if (button != 0) return false;
            return TouchDrives ? !TouchHeld(touches[0]) : !mouseHeld && prevHeld;
        }

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }
}
