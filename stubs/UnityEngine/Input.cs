// Stand-in for the Unity engine (not rebuilt): Input — the mouse read side, plus a host side (SetMouse) to drive it.
namespace UnityEngine
{
    public static class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        /// <summary>Not Unity API: the host reports the left button and pointer. Down/Up last until the end of the next EngineLoop.Step.</summary>
        public static void SetMouse(bool pressed, Vector3 position)
        {
            mousePosition = position;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }

        internal static void EndFrame() => down = up = false;
        internal static void Clear() { held = down = up = false; mousePosition = Vector3.zero; }
    }
}
