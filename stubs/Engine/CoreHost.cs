// Stand-in for the Unity engine's player: the host's API to start a clean world, register assets, load the
// scene built in code and advance time frame by frame (the input part is in HostInput.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Host
    {
        public static readonly List<Exception> Errors = new List<Exception>();

        public static bool Running { get { return !Application.QuitRequested; } }

        // Every object in the world, in hierarchy order: what the host looks at to report what changed.
        public static IEnumerable<GameObject> Objects() { return World.Objects(); }

        internal static void Error(Exception ex)
        {
            Errors.Add(ex);
            Debug.LogException(ex);
        }

        // A clean world: every object of the old one counts as destroyed, and every stand-in forgets its state.
        public static void NewWorld(string prefsFolder = null)
        {
            foreach (GameObject r in World.roots.ToArray())
            {
                foreach (GameObject g in World.Tree(r))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            foreach (Object a in Resources.assets.Values) a.destroyed = true;
            World.roots.Clear();
            World.coroutines.Clear();
            World.pendingDestroys.Clear();
            Resources.assets.Clear();
            Resources.requests.Clear();
            Errors.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Random.InitState(1);
            AudioSource.PlayedClips.Clear();
            PlayerPrefs.ResetAll(prefsFolder);
            Application.ResetAll();
            Screen.ResetAll();
            Input.ResetAll();
            EventSystems.EventSystem.ResetAll();
            Physics2D.ResetAll();
            DG.Tweening.DOTween.ResetAll();
            LeanTween.ResetAll();
            SmartLocalization.LanguageManager.ResetAll();
        }

        // A GameObject that stands outside the world, as a prefab asset does, until Instantiate copies it.
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            g.asset = true;
            return g;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            if (asset is GameObject g) g.asset = true;
            Resources.assets[path] = asset;
        }

        // Loads a scene built in code under prefab roots: every root enters the world, then Awake and OnEnable run.
        public static void LoadScene(params GameObject[] roots)
        {
            foreach (GameObject r in roots) r.asset = false;
            foreach (GameObject r in roots) World.Refresh(r);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && Running; i++) Frame();
        }

        public static void Seconds(float s)
        {
            Frames((int)Math.Ceiling(s / Time.deltaTime - 1e-3f));
        }

        public static void Frame()
        {
            float dt = Time.deltaTime;
            Time.frameCount++;
            Time.time += dt;
            foreach (ResourceRequest r in Resources.requests.Where(r => Time.frameCount >= r.readyFrame).ToArray())
            {
                r.isDone = true;
                Resources.requests.Remove(r);
            }
            RunStarts();
            EventSystems.EventSystem.RunFrame();
            Message("Update");
            RunCoroutines(false);
            DG.Tweening.DOTween.RunFrame(dt);
            LeanTween.RunFrame(dt);
            Physics2D.RunFrame();
            Message("LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> d in World.pendingDestroys.Where(d => d.Value <= Time.time + 1e-4f).ToArray())
            {
                World.pendingDestroys.Remove(d);
                World.DestroyNow(d.Key);
            }
            World.coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
        }

        private static bool Runs(Component c)
        {
            return !c.destroyed && World.Live(c.gameObject) && !(c is Behaviour b && !b.enabled);
        }

        private static void RunStarts()
        {
            while (true)
            {
                Component[] pending = World.Objects().SelectMany(g => g.components).Where(c => !c.started && Runs(c)).ToArray();
                if (pending.Length == 0) return;
                foreach (Component c in pending)
                {
                    if (c.started || !Runs(c)) continue;
                    c.started = true;
                    World.Send(c, "Start");
                }
            }
        }

        private static void Message(string message)
        {
            foreach (Component c in World.Objects().SelectMany(g => g.components).ToArray())
            {
                if (c.started && Runs(c)) World.Send(c, message);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in World.coroutines.ToArray())
            {
                if (c.Ready(endOfFrame)) c.Step();
            }
        }
    }
}
