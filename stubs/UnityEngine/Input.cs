// Stand-in for UnityEngine.Input and KeyCode: keys and axes are set by the host (Host.Press/Hold/Release/SetAxis).
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
        /// <summary>
        /// Unlike Unity, which takes names such as "left shift" and throws on unknown ones, this
        /// stub parses only KeyCode names, case-insensitively, and gives false otherwise.
        /// </summary>
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
        public static float GetAxis(string axis) => Host.axes.TryGetValue(axis, out float v) ? v : 0;
        public static bool anyKey => Host.held.Count > 0;
    }

    // Unity's key numbers, for the keys the scripts name (Settings stores them as ints).
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, Mouse0 = 323, Mouse1 = 324,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7,
        Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4,
        Joystick2Button5, Joystick2Button6, Joystick2Button7,
        Joystick3Button0 = 390, Joystick3Button2 = 392, Joystick3Button6 = 396, Joystick3Button7,
        Joystick4Button0 = 410, Joystick4Button2 = 412, Joystick4Button6 = 416, Joystick4Button7,
    }
}
