// Stand-in for the Unity engine's input, screen and time. The host sets the mouse, the back key
// and the screen size; a frame lasts 1/30 s.
namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 mMousePosition;
        internal static bool mMouseHeld;
        private static bool mMouseWasHeld;
        internal static bool mEscape;

        public static Vector3 mousePosition
        {
            get { return mMousePosition; }
        }

        /// <summary>
        /// Mouse only: there are never touches.
        /// </summary>
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mMouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mMouseHeld && !mMouseWasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mMouseHeld && mMouseWasHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // Every key but Escape reads as never pressed in this stub, unlike Unity, which
            // reports each key.
            return key == KeyCode.Escape && mEscape;
        }

        internal static void EndFrame()
        {
            mMouseWasHeld = mMouseHeld;
            mEscape = false;
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 640;

        public static int height { get; internal set; } = 960;
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Unity's deltaTime follows each frame's real duration; here it never changes.
            get { return 1f / 30f; }
        }
    }
}
