using UnityEngine;
using Xunit;

public class Levels015To031 : Fixture
{
    private static void TapCell(int i, float wait = 0.2f)
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell" + i));
        Wait(wait);
    }

    // Presses on the object's right and turns the pointer around its centre counter-clockwise.
    private void Turn(string path, float degrees)
    {
        Vector2 c = Host.ScreenPoint(Find(path));
        Host.Press(c + new Vector2(40, 0));
        for (float a = 20; a <= degrees; a += 20)
        {
            Host.Move(c + 40 * new Vector2(Mathf.Cos(a * Mathf.Deg2Rad), Mathf.Sin(a * Mathf.Deg2Rad)));
        }
        Host.Release();
        Wait(0.2f);
    }

    [Fact]
    public void Level015()
    {
        GameObject root = NewLevel(15);
        Transform piano = Art("Piano", Obj("Floor", root, 1, -3), 0, -1.29f, 1.5f, 1).transform;
        Level015Valve valve = Add<Level015Valve>("Valve", root, -1.2f, -1.5f);
        valve.piano = piano;
        valve.shadow = Obj("Shadow", root, -1.2f, -1.6f).transform;
        valve.pianoShadow = Art("PianoShadow", root, 1, -3);
        Level015Door door = Add<Level015Door>("Exit", root, 1, 0.5f, 1, 2);
        door.piano = piano;
        door.valveCollider = valve.GetComponent<BoxCollider2D>();
        Load(15);
        Tap("Exit");
        AssertClosed();
        Turn("Valve", 1800);
        Tap("Exit");
        AssertOpened();
    }

    [Fact]
    public void Level016()
    {
        GameObject root = NewLevel(16);
        Entity gun = Add<Entity>("Gun", root, -1.5f, -2);
        gun.GetComponent<BoxCollider2D>().enabled = false;
        GameObject box = Art("Box", root, -1.5f, -2).gameObject;
        box.transform.localPosition = new Vector3(-1.5f, -2, -1);
        box.AddComponent<PolygonCollider2D>();
        Level016Box lb = box.AddComponent<Level016Box>();
        lb.targetPosition = new Vector3(0, -2, -1);
        lb.targetCollider = gun.GetComponent<BoxCollider2D>();
        Level016Door door = Add<Level016Door>("Exit", root, 1, 0.5f, 1, 2);
        door.targetEntity = gun;
        door.brokenDoor = Sprite(1, 2);
        Load(16);
        Tap("Exit");
        AssertClosed();
        Tap("Box", 1.2f);
        Tap("Gun", 1);
        TapCell(0);
        Tap("Exit");
        Tap("Exit");
        AssertOpened();
    }

    [Fact]
    public void Level017()
    {
        GameObject root = NewLevel(17);
        Level017Controller lc = Obj("Controller", root, 0, 0, typeof(Level017Controller)).GetComponent<Level017Controller>();
        Level017Door a = Add<Level017Door>("A", root, -0.023f, 0.284f, 2, 3);
        Level017Door b = Add<Level017Door>("B", root, -0.023f, 0.284f, 2, 3);
        Art("Knob", a.gameObject, 0.6f, 0, 0.2f, 0.2f);
        a.transform.localPosition = new Vector3(-0.023f, 0.284f, 0.5f);
        b.transform.localPosition = new Vector3(-0.023f, 0.284f, 1);
        a.linkedDoor = b;
        b.linkedDoor = a;
        a.levelController = b.levelController = lc;
        Load(17);
        Vector3[] swipes = { Vector3.left, Vector3.right, Vector3.up, Vector3.left, Vector3.down, Vector3.right };
        for (int i = 0; i < swipes.Length; i++)
        {
            DragBy(i % 2 == 0 ? "A" : "B", swipes[i].x * 1.5f, swipes[i].y * 1.5f, 0.7f);
            if (i == 0) AssertClosed();
        }
        Wait(1);
        AssertOpened();
    }
}
