// Stand-in host API, input part: the pointer, keys and tilt a player would give, each pointer or key step running one frame.
namespace UnityEngine
{
    public static partial class Host
    {
        // The pointer's id is a touch's: 0 for the first finger, 1 for a second one held with it.
        public static void Press(Vector2 screen, int pointer = 0)
        {
            Input.Pointers[pointer] = screen;
            Frame();
        }

        public static void Move(Vector2 screen, int pointer = 0)
        {
            if (Input.Pointers.ContainsKey(pointer)) Input.Pointers[pointer] = screen;
            Frame();
        }

        public static void Release(int pointer = 0)
        {
            Input.Pointers.Remove(pointer);
            Frame();
        }

        // The screen point of the object's world position through Camera.main.
        public static Vector2 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

        public static void Tap(GameObject go) { Tap(ScreenPoint(go)); }

        public static void Tap(Vector2 screen)
        {
            Press(screen);
            Release();
        }

        // Press at from, `steps` moves along the line to `to`, release there.
        public static void Drag(Vector2 from, Vector2 to, int steps = 5)
        {
            Press(from);
            for (int i = 1; i <= steps; i++) Move(Vector2.Lerp(from, to, (float)i / steps));
            Release();
        }

        public static void Drag(GameObject from, GameObject to, int steps = 5) { Drag(ScreenPoint(from), ScreenPoint(to), steps); }

        public static void KeyDown(KeyCode key)
        {
            Input.SetKey(key, true);
            Frame();
        }

        public static void KeyUp(KeyCode key)
        {
            Input.SetKey(key, false);
            Frame();
        }

        public static void Key(KeyCode key)
        {
            KeyDown(key);
            KeyUp(key);
        }

        public static void Key(string name) { Key(Input.ToKeyCode(name)); }

        // Input.acceleration from now on, until changed.
        public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
    }
}
