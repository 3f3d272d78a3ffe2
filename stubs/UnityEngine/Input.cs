// A plain stand-in for the Unity engine, not the engine: input that the host feeds in, the frame
// clock, and the log, written to standard output.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        S,
        W
    }

    /// <summary>
    /// This frame's keyboard and mouse. The host sets them before a frame; the frame's downs, ups
    /// and axis values are cleared after it.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static bool buttonHeld;
        private static bool buttonDown;
        private static bool buttonUp;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;

        /// <summary>
        /// "Mouse X", "Mouse Y" or "Mouse ScrollWheel"; 0 where the host set none this frame.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>
        /// Mouse button 0 goes down (pressed) or up on the next frame, and stays held in between.
        /// </summary>
        public static void SetMouseButton(bool pressed)
        {
            buttonDown = pressed && !buttonHeld;
            buttonUp = !pressed && buttonHeld;
            buttonHeld = pressed;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            axes.Clear();
            buttonDown = false;
            buttonUp = false;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
