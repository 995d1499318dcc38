using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What every test repeats: the main scene of play/ in a clean world, a level prefab built in code as its
// prefab would hold it, the level loaded through GameManager.LoadLevel and played through the input module.
public abstract class Fixture
{
    protected GameManager Game;
    protected GameObject Prefab;
    protected LevelController Level;

    // A clean world with the main scene, the privacy policy accepted (once asked): the main menu shows.
    protected GameManager Boot(string prefsFolder = null)
    {
        Game = MainScene.Start(prefsFolder, "http://127.0.0.1:9/");
        GameObject accept = GameObject.Find("/Interface/Privacy/Dialog/AcceptButton");
        if (accept != null) Host.Tap(accept);
        return Game;
    }

    // Boots and starts the prefab "Levels/LevelNNN" with a LevelController (id) and its door, at local (0, 0).
    protected GameObject NewLevel(int id, bool doorCollider = false)
    {
        Boot();
        Prefab = Host.Prefab(string.Format("Level{0:D3}", id));
        LevelController lc = Prefab.AddComponent<LevelController>();
        lc.id = id;
        lc.door = Art("Door", Prefab, 0, 0, 2, 3);
        lc.door.transform.localPosition = new Vector3(0, 0, 5);
        if (doorCollider) lc.door.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        Host.RegisterAsset(string.Format("Levels/Level{0:D3}", id), Prefab);
        return Prefab;
    }

    // A child at local (x, y, z) with the given components, added once it stands in the prefab.
    protected static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // A sprite of w x h units.
    protected static Sprite Sprite(float w = 1, float h = 1)
    {
        return UnityEngine.Sprite.Create(new Texture2D((int)(w * 100), (int)(h * 100)), new Rect(0, 0, w * 100, h * 100), new Vector2(0.5f, 0.5f), 100);
    }

    protected static SpriteRenderer Art(string name, GameObject parent, float x, float y, float w = 1, float h = 1)
    {
        SpriteRenderer sr = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
        sr.sprite = Sprite(w, h);
        return sr;
    }

    // A tappable level object: a w x h sprite with a box collider and the component T.
    protected static T Add<T>(string name, GameObject parent, float x, float y, float w = 1, float h = 1) where T : Component
    {
        SpriteRenderer sr = Art(name, parent, x, y, w, h);
        sr.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return sr.gameObject.AddComponent<T>();
    }

    // An inspector value, private [SerializeField] fields included, as the prefab's inspector holds it.
    protected static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException("no field " + field);
    }

    // Loads level id as the game does and waits until it shows; closes the tutorial messages of levels 1 to 7.
    protected LevelController Load(int id)
    {
        Game.LoadLevel(id);
        Host.Seconds(1.5f);
        Level = Game.GetCurrentLevel();
        for (int i = 0; i < 3 && GameObject.Find("/Interface/Tutorial/Message") != null; i++)
        {
            Host.Tap(GameObject.Find("/Interface/Tutorial/Message/ContinueButton"));
            Host.Seconds(0.4f);
        }
        return Level;
    }

    // An object of the loaded level (the copy of the prefab's) by its path under the level root.
    protected GameObject Find(string path)
    {
        Transform t = Level.transform.Find(path);
        Assert.True(t != null, "no " + path + " in the level");
        return t.gameObject;
    }

    protected T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    protected void Tap(string path, float wait = 0.2f)
    {
        Host.Tap(Find(path));
        Host.Seconds(wait);
    }

    protected void Drag(string from, string to, float wait = 0.2f)
    {
        Host.Drag(Find(from), Find(to), 10);
        Host.Seconds(wait);
    }

    // A drag from the object by a world offset.
    protected void DragBy(string from, float dx, float dy, float wait = 0.2f)
    {
        Vector2 a = Host.ScreenPoint(Find(from));
        Host.Drag(a, a + new Vector2(dx, dy) * 100, 10);
        Host.Seconds(wait);
    }

    protected static void Wait(float seconds) { Host.Seconds(seconds); }

    // How often the clip has played.
    protected static int Played(string clip) { return AudioSource.PlayedClips.FindAll(c => c == clip).Count; }

    // Picks the item up, selects it in the first cell and taps the target with it.
    protected void Use(string item, string target)
    {
        Tap(item, 1);
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell0"));
        Tap(target);
    }

    // A drag around the object's centre at radius r (units), by degrees (counter-clockwise when positive).
    protected void Turn(string path, float degrees, float r = 0.4f)
    {
        Vector2 c = Host.ScreenPoint(Find(path));
        int steps = (int)Math.Ceiling(Math.Abs(degrees) / 15);
        Host.Press(c + new Vector2(r * 100, 0));
        for (int i = 1; i <= steps; i++)
        {
            float a = degrees * i / steps * Mathf.Deg2Rad;
            Host.Move(c + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * r * 100);
        }
        Host.Release();
        Wait(0.5f);
    }

    // Keys typed on the shared password keyboard.
    protected static void Type(string keys)
    {
        foreach (char c in keys) Host.Tap(GameObject.Find("/Interface/KeyboardWrapper/Keyboard/Panel/Key" + c));
        Wait(0.2f);
    }

    // The room opened, and the next level is opened in the saved states.
    protected void AssertOpened()
    {
        Host.Seconds(1.5f);
        Assert.True(Level.isRoomOpened(), "the room did not open");
        Assert.Equal(LevelButton.STATE_OPENED, PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE", Level.id + 1)));
        Assert.Empty(Host.Errors);
    }

    protected void AssertClosed()
    {
        Assert.False(Level.isRoomOpened(), "the room opened");
        Assert.Empty(Host.Errors);
    }
}
