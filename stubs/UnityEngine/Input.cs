// Stands in for part of Unity's engine: Input (one mouse pointer set by the start; no touches here).
namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        private static Vector3 s_position;
        private static bool s_held, s_pendingDown, s_pendingUp, s_down, s_up;

        public static Vector3 mousePosition { get { return s_position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool multiTouchEnabled { get; set; } = true;

        // Stand-in: the pointer for the next frame (screen pixels); Down/Up hold only in the frame after a change.
        public static void SetPointer(Vector3 pos, bool down)
        {
            s_position = pos;
            if (down && !s_held) s_pendingDown = true;
            if (!down && s_held) s_pendingUp = true;
            s_held = down;
        }

        internal static void NextFrame()
        {
            s_down = s_pendingDown;
            s_up = s_pendingUp;
            s_pendingDown = s_pendingUp = false;
        }

        internal static void Reset()
        {
            s_position = Vector3.zero;
            s_held = s_pendingDown = s_pendingUp = s_down = s_up = false;
        }
    }
}
