// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase: nobody touches the stand-in's screen, so no key is pressed unless the start presses one (PressKey), the mouse buttons are up unless a test holds the left one and the pointer stays where the start or a test sets it (SetPointer) and there are no touches.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static KeyCode s_pressedKey;
        private static int s_pressedFrame = -1;

        // Not a Unity API: the start presses a key, which GetKeyDown reports during the next frame.
        public static void PressKey(KeyCode key)
        {
            s_pressedKey = key;
            s_pressedFrame = Time.frameCount + 1;
        }

        private static bool s_pointerDown;
        private static Vector2 s_pointerPosition;

        // Not a Unity API: the pointer is set at a position, with the left mouse button held down (down = true) or up.
        public static void SetPointer(bool down, Vector2 position)
        {
            s_pointerDown = down;
            s_pointerPosition = position;
        }

        public static Vector3 mousePosition => s_pointerPosition;
        public static int touchCount => 0;

        public static bool GetKeyDown(KeyCode key) { return key == s_pressedKey && Time.frameCount == s_pressedFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && s_pointerDown; }
        /// <summary>
        /// Always false, even on the frame a test sets the left button down; Unity reports such a
        /// press.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }
    }
}
