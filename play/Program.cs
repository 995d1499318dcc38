// The start: builds the main scene, then plays typed lines from stdin and prints what a player would see change.
// Commands: tap TARGET | drag TARGET TARGET | key NAME | tilt X Y Z | wait SECONDS | quit.
// A target is an object path or name (/Interface/PauseDialog/MenuButton, Button) or a screen point X Y in pixels.
// After tap, drag, key and tilt 1.5 seconds pass (a level load takes about 1.1), as a player looks; wait lets more time pass.
// It prints the level loaded, dialogs shown and hidden, texts seen, the level buttons' states while the levels dialog
// shows, music muted or on, sounds played (the engine prints URLs opened).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static Dictionary<string, string> Seen = new Dictionary<string, string>();
    static readonly HashSet<GameObject> Shown = new HashSet<GameObject>();
    static LevelController level;
    static int sounds;
    static string music;
    static string levels;

    // Two arguments, both optional: a folder that keeps the PlayerPrefs between runs (else, or when empty, a fresh one
    // each run) and the privacy page's address (else the one in the code).
    static void Main(string[] args)
    {
        MainScene.Start(args.Length > 0 && args[0] != "" ? args[0] : null, args.Length > 1 ? args[1] : null);
        Report();
        string line;
        while (Host.Running && (line = Console.ReadLine()) != null)
        {
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Run(a))
                {
                    break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("  ? " + e.Message);
            }
            Report();
        }
        // As the player closes the game: the engine writes the PlayerPrefs on quit.
        if (Host.Running)
        {
            Application.Quit();
        }
    }

    static bool Run(string[] a)
    {
        switch (a[0])
        {
            case "tap": Host.Tap(Points(a)[0]); break;
            case "drag":
                var p = Points(a);
                Host.Drag(p[0], p[1]);
                break;
            case "key": Host.Key(a[1]); break;
            case "tilt": Host.Tilt(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
            case "wait": Host.Seconds(F(a[1])); return true;
            case "quit": return false;
            default: throw new ArgumentException("tap|drag|key|tilt|wait|quit");
        }
        Host.Seconds(1.5f);
        return true;
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static List<Vector2> Points(string[] a)
    {
        var points = new List<Vector2>();
        for (int i = 1; i < a.Length; i++)
        {
            if (i + 1 < a.Length && float.TryParse(a[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                && float.TryParse(a[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            {
                points.Add(new Vector2(x, y));
                i++;
                continue;
            }
            var go = GameObject.Find(a[i]) ?? Host.Objects().FirstOrDefault(o => o.activeInHierarchy && Path(o).EndsWith("/" + a[i].TrimStart('/')));
            if (go == null)
            {
                throw new ArgumentException("no active object " + a[i]);
            }
            points.Add(Host.ScreenPoint(go));
        }
        return points;
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? "/" + go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    static string Ids(IEnumerable<LevelButton> buttons)
    {
        return buttons.Any() ? string.Join(" ", buttons.Select(b => b.levelID)) : "none";
    }

    // A text is seen when it is active, on screen, not faded out and under no faded-out CanvasGroup.
    static bool Visible(Component c, Color color)
    {
        var p = Camera.main.WorldToScreenPoint(c.transform.position);
        if (!c.gameObject.activeInHierarchy || color.a <= 0 || c is Behaviour b && !b.enabled || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height)
        {
            return false;
        }
        for (var t = c.transform; t != null; t = t.parent)
        {
            var g = t.GetComponent<CanvasGroup>();
            if (g != null && g.alpha <= 0)
            {
                return false;
            }
        }
        return true;
    }

    static void Report()
    {
        var current = GameManager.Instance.GetCurrentLevel();
        if (current != level && current != null)
        {
            Console.WriteLine("  level  " + current.GetID() + " (" + current.name + ")");
        }
        level = current;
        foreach (var d in MainScene.Dialogs)
        {
            if (d.activeInHierarchy != Shown.Contains(d))
            {
                Console.WriteLine((d.activeInHierarchy ? "  shown  " : "  hidden ") + Path(d));
                if (d.activeInHierarchy)
                {
                    Shown.Add(d);
                }
                else
                {
                    Shown.Remove(d);
                }
            }
        }
        // Texts newly seen or changed; many alike (the level buttons' numbers) go on one line.
        var now = new Dictionary<string, string>();
        foreach (var go in Host.Objects())
        {
            var text = go.GetComponent<Text>();
            var mesh = go.GetComponent<TextMesh>();
            if (text != null && Visible(text, text.color) || mesh != null && Visible(mesh, mesh.color))
            {
                now[Path(go)] = text != null ? text.text : mesh.text;
            }
        }
        var changed = now.Where(p => p.Value != "" && (!Seen.TryGetValue(p.Key, out var old) || old != p.Value));
        foreach (var g in changed.GroupBy(p => Regex.Replace(p.Key, "/[^/]+(/[^/]+)$", "/*$1")))
        {
            foreach (var p in g.Count() > 12 ? new[] { new KeyValuePair<string, string>(g.Key, string.Join("\" \"", g.Select(q => q.Value))) } : g.ToArray())
            {
                Console.WriteLine("  text   " + p.Key + " \"" + p.Value.Replace("\n", "\\n") + "\"");
            }
        }
        Seen = now;
        // The levels dialog's buttons: opened (no lock) and completed (the mark), when it shows or they change.
        string states = null;
        if (MainScene.LevelsDialog.activeInHierarchy)
        {
            var buttons = MainScene.LevelsDialog.GetComponentsInChildren<LevelButton>();
            states = "opened " + Ids(buttons.Where(b => !b.closedView.activeSelf)) + ", completed " + Ids(buttons.Where(b => b.completedView.activeSelf));
            if (states != levels)
            {
                Console.WriteLine("  levels  " + states);
            }
        }
        levels = states;
        var theme = AudioManager.Instance.environmentAudioSource;
        if (music != (music = theme.mute ? "muted" : "on"))
        {
            Console.WriteLine("  music  " + music);
        }
        for (; sounds < AudioSource.PlayedClips.Count; sounds++)
        {
            Console.WriteLine("  sound  " + AudioSource.PlayedClips[sounds]);
        }
    }
}
