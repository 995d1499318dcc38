// Stand-in for Unity's Input: keys, acceleration and the pointers (touches by id), all fed by the host (Host.Press, Host.KeyDown, Host.Tilt...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
        A = 97,
        D = 100
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        // The held pointers by id and their positions, read by StandaloneInputModule.Process.
        internal static readonly Dictionary<int, Vector2> Pointers = new Dictionary<int, Vector2>();

        public static Vector3 acceleration { get; internal set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKeyDown(string name) { return down.Contains(ToKeyCode(name)); }

        // Unity's key names ("space", "a") are the KeyCode names in lower case.
        internal static KeyCode ToKeyCode(string name)
        {
            KeyCode key;
            if (!Enum.TryParse(name, true, out key) || int.TryParse(name, out _))
            {
                throw new ArgumentException("No key is named " + name);
            }
            return key;
        }

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed == held.Contains(key)) return;
            if (pressed)
            {
                held.Add(key);
                down.Add(key);
            }
            else
            {
                held.Remove(key);
                up.Add(key);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void ResetAll()
        {
            held.Clear();
            EndFrame();
            Pointers.Clear();
            acceleration = Vector3.zero;
        }
    }
}
