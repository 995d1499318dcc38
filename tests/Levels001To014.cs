/*
 * Plays single levels end to end. Each test builds the level's objects under the root from
 * NewLevel and wires the level scripts' fields, then calls Load. It plays through with taps,
 * drags, held keys or tilt until AssertOpened. Many tests first make a wrong move and check
 * AssertClosed, so both the refusal and the solution are covered. Several levels share one
 * pattern: a Key is placed under an inactive "Opened" object that the level's puzzle activates,
 * and the key is then used on a Level002Door named Exit built by Door. Tests reach such keys by
 * paths like "Opened/Key".
 */
using UnityEngine;
using Xunit;

public class Levels001To014 : Fixture
{
    // Presses the item (it flies to the first free cell), selects that cell and taps the target.
    private static Entity Key(GameObject parent, float x, float y)
    {
        // The key is a small 0.4 by 0.2 entity. When its parent is an inactive "Opened" object, it
        // becomes reachable only after that parent is activated.
        return Add<Entity>("Key", parent, x, y, 0.4f, 0.2f);
    }

    // The reused door of level 002, opened by the given item.
    private static void Door(GameObject root, Entity key)
    {
        // The exit sits at (0, -0.5), is 1 by 1.5 units, and opens only for the given entity.
        Add<Level002Door>("Exit", root, 0, -0.5f, 1, 1.5f).targetEntity = key;
    }

    [Fact]
    public void Level001()
    {
        GameObject root = NewLevel(1);
        Add<Level001Button>("Button", root, 1.6f, 0, 0.4f, 0.4f);
        Load(1);
        Tap("Button");
        AssertOpened();
    }

    [Fact]
    public void Level002()
    {
        // Here the level's own door gets the Level002Door, so the key is used on "Door" rather
        // than on an Exit.
        GameObject root = NewLevel(2, doorCollider: true);
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level002Door>().targetEntity = Key(root, -1.5f, -2);
        Load(2);
        // Tapping the door with nothing selected leaves it closed.
        Tap("Door");
        AssertClosed();
        Use("Key", "Door");
        AssertOpened();
    }

    [Fact]
    public void Level003()
    {
        GameObject root = NewLevel(3);
        Entity knife = Add<Entity>("Knife", root, 1.6f, -2, 0.6f, 0.2f);
        Level003Box box = Add<Level003Box>("Box", root, -1.2f, -2, 1, 0.8f);
        // The box accepts the knife; opening it activates Opened and the key inside it.
        box.targetEntity = knife;
        box.openedBox = Obj("Opened", root, -1.2f, -2);
        box.openedBox.SetActive(false);
        Door(root, Key(box.openedBox, 0, 0));
        Load(3);
        Tap("Knife", 1);
        // Selects the knife in cell 0; tapping the exit with it must not open the level.
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell0"));
        Tap("Exit");
        AssertClosed();
        // The box is tapped after the knife has been selected; the key inside it is then used on
        // the exit.
        Tap("Box");
        Use("Opened/Key", "Exit");
        AssertOpened();
    }

    [Fact]
    public void Level004()
    {
        GameObject root = NewLevel(4);
        Level004Box box = Add<Level004Box>("Box", root, -1.2f, -2, 1, 0.8f);
        box.boxOpened = Obj("Opened", root, -1.2f, -2);
        box.boxOpened.SetActive(false);
        Door(root, Key(box.boxOpened, 0, 0));
        Load(4);
        // Each frame the tilt direction turns a further 100 degrees, so it keeps circling. The
        // loop ends once the box deactivates or after 1500 frames. If the box never deactivates,
        // the later Use finds no opened key.
        for (int i = 0; i < 1500 && Find("Box").activeSelf; i++)
        {
            float a = i * 100 * Mathf.Deg2Rad;
            Host.Tilt(new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0));
            Host.Frame();
        }
        // Resets the tilt so later frames see no acceleration.
        Host.Tilt(Vector3.zero);
        Use("Opened/Key", "Exit");
        AssertOpened();
    }

    [Fact]
    public void Level005()
    {
        GameObject root = NewLevel(5);
        Level005Fridge fridge = Add<Level005Fridge>("Fridge", root, -1.5f, -1.5f, 1, 2);
        fridge.gameObject.AddComponent<AudioSource>();
        // The fridge has a speed of 1 and a right border of 2; it is expected to reach the button
        // under three seconds of rightward tilt.
        fridge.rightBorder = 2;
        fridge.speed = 1;
        GameObject button = Obj("Button", root, 1.5f, -1.5f, typeof(BoxCollider2D));
        // The button's collider is a trigger, and only its Up image starts active.
        button.GetComponent<BoxCollider2D>().isTrigger = true;
        fridge.buttonUp = Art("Up", button, 0, 0).gameObject;
        fridge.buttonDown = Art("Down", button, 0, 0).gameObject;
        fridge.buttonDown.SetActive(false);
        Load(5);
        Host.Tilt(Vector3.right);
        Wait(3);
        Host.Tilt(Vector3.zero);
        AssertOpened();
    }

    // Level 006 (its keypad and the shared password keyboard) is played by InventoryAndInputTests.PasswordKeyboardOpensTheLock.

    [Fact]
    public void Level007()
    {
        GameObject root = NewLevel(7);
        Level007Button[] buttons = new Level007Button[2];
        // Button0 at x -1.5 is the left button and Button1 at x 1.5 the right one; each has Up and
        // Down images.
        for (int i = 0; i < 2; i++)
        {
            buttons[i] = Add<Level007Button>("Button" + i, root, i * 3 - 1.5f, -2, 0.6f, 0.6f);
            buttons[i].leftButton = i == 0;
            buttons[i].stateUp = Art("Up", buttons[i].gameObject, 0, 0).gameObject;
            buttons[i].stateDown = Art("Down", buttons[i].gameObject, 0, 0).gameObject;
        }
        Level007Indicator indicator = Obj("Indicator", root, 0, 1.5f).AddComponent<Level007Indicator>();
        indicator.buttons = buttons;
        indicator.fill = Art("Fill", indicator.gameObject, 0, 0, 1, 0.2f).transform;
        Load(7);
        // Holding A alone for 4 s does not open the level; holding D too for another 4 s does.
        Host.KeyDown(KeyCode.A);
        Wait(4);
        AssertClosed();
        Host.KeyDown(KeyCode.D);
        Wait(4);
        Host.KeyUp(KeyCode.A);
        Host.KeyUp(KeyCode.D);
        AssertOpened();
    }

    [Fact]
    public void Level008()
    {
        GameObject root = NewLevel(8);
        Level008Button button = Add<Level008Button>("Button", root, 0, -2.5f, 0.5f, 0.5f);
        button.cells = new SpriteRenderer[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight cells in a 4-by-2 grid: x = i % 4 - 1.5 runs -1.5 to 1.5, and y = 1 - i / 4 is
            // 1 for cells 0 to 3 and 0 for 4 to 7.
            Level008Cell cell = Add<Level008Cell>("Cell" + i, root, i % 4 - 1.5f, 1 - i / 4, 0.8f, 0.8f);
            cell.id = i;
            cell.button = button;
            button.cells[i] = cell.GetComponent<SpriteRenderer>();
        }
        Load(8);
        // A single wrong tap, with 1.5 s for the cell to react, leaves the level closed before the
        // full sequence is entered.
        Tap("Cell1", 1.5f);
        AssertClosed();
        foreach (int i in new[] { 0, 2, 7, 2, 3, 4, 1 }) Tap("Cell" + i, 0.4f);
        AssertOpened();
    }

    [Fact]
    public void Level009()
    {
        GameObject root = NewLevel(9);
        Level009Garbage garbage = Add<Level009Garbage>("Garbage", root, -1.5f, -2, 0.8f, 1);
        garbage.openedGarbage = Obj("Opened", root, -1.5f, -2);
        garbage.openedGarbage.SetActive(false);
        Level009Glass glass = Add<Level009Glass>("Glass", root, 1.2f, 0, 1, 1);
        glass.targetEntity = Add<Entity>("Hammer", garbage.openedGarbage, 0, 0, 0.5f, 0.3f);
        glass.brokenSprite = Sprite();
        // The button shares the glass's x and y but sits at z 1. The test taps it only after the
        // glass has been broken with the hammer.
        Add<Level001Button>("Button", root, 1.2f, 0, 0.4f, 0.4f).transform.localPosition = new Vector3(1.2f, 0, 1);
        Load(9);
        Tap("Glass");
        AssertClosed();
        Tap("Garbage");
        Use("Opened/Hammer", "Glass");
        Tap("Button");
        AssertOpened();
    }

    [Fact]
    public void Level010()
    {
        GameObject root = NewLevel(10);
        Level010Box box = Add<Level010Box>("Box", root, -1.2f, -2.5f, 1, 0.8f);
        // The mini game starts inactive at scale zero; tapping the box, with 0.6 s to wait, brings
        // it up.
        box.miniGame = Obj("Game", root, 0, 1).transform;
        box.miniGame.localScale = Vector3.zero;
        box.miniGame.gameObject.SetActive(false);
        Level010Ring ring03 = Add<Level010Ring>("Ring03", box.miniGame.gameObject, -0.8f, 0, 1.2f, 1.2f);
        Level010Ring ring04 = Add<Level010Ring>("Ring04", box.miniGame.gameObject, 0.8f, 0, 1.2f, 1.2f);
        ring03.box = ring04.box = box;
        box.ring03 = ring03.transform;
        box.ring04 = ring04.transform;
        // The rings start at 90 and 200 degrees. Taken as relative turns, -90 brings Ring03 to 0,
        // and 100 then 60 bring Ring04 to 300 and then 360.
        box.ring03.localRotation = Quaternion.Euler(0, 0, 90);
        box.ring04.localRotation = Quaternion.Euler(0, 0, 200);
        box.openedBox = Obj("Opened", root, -1.2f, -2.5f);
        box.openedBox.SetActive(false);
        Door(root, Key(box.openedBox, 0, 0));
        Load(10);
        Tap("Box", 0.6f);
        Turn("Game/Ring03", -90);
        Turn("Game/Ring04", 100);
        // After the first two turns Ring04 is still at 300, so the box must stay shut.
        Wait(1.5f);
        AssertClosed();
        Turn("Game/Ring04", 60);
        Wait(1.5f);
        Use("Opened/Key", "Exit");
        AssertOpened();
    }

    [Fact]
    public void Level012()
    {
        GameObject root = NewLevel(12);
        Level012Controller harp = Add<Level012Controller>("Harp", root, 0, 1.5f, 1, 0.6f);
        // A UI Button on the harp starts PlaySequence when tapped; the 4.5 s wait covers the
        // sequence playing.
        harp.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(harp.PlaySequence);
        harp.onSprite = Sprite();
        harp.offSprite = Sprite();
        harp.strings = new Level012String[4];
        for (int i = 0; i < 4; i++)
        {
            harp.strings[i] = Add<Level012String>("String" + i, root, i * 0.8f - 1.2f, -1, 0.2f, 2);
            harp.strings[i].id = i;
            harp.strings[i].controller = harp;
        }
        // The expected order is strings 2, 0, 3, 1; the taps below follow it after one wrong tap
        // on string 1.
        harp.sequence = new[] { harp.strings[2], harp.strings[0], harp.strings[3], harp.strings[1] };
        Load(12);
        Tap("Harp", 4.5f);
        Tap("String1", 1.5f);
        AssertClosed();
        foreach (int i in new[] { 2, 0, 3, 1 }) Tap("String" + i);
        AssertOpened();
    }

    [Fact]
    public void Level013()
    {
        GameObject root = NewLevel(13);
        // The rope is a child of Wall at (0, -2), so its local y of 3.87 is measured from the
        // wall.
        Level013Rope rope = Add<Level013Rope>("Rope", Obj("Wall", root, 0, -2), -1.5f, 3.87f, 0.2f, 1);
        rope.mirror = Add<BoxCollider2D>("Mirror", root, 1.4f, -1, 1.4f, 1.4f).transform;
        // The mirror is moved to z -1, off the plane of the other objects at the same x and y.
        rope.mirror.localPosition = new Vector3(1.4f, -1, -1);
        Level013Safe safe = Add<Level013Safe>("Safe", root, 1.4f, -1, 1, 1);
        safe.safeOpened = Obj("Opened", root, 1.4f, -1);
        safe.safeOpened.SetActive(false);
        Door(root, Key(safe.safeOpened, 0, 0));
        Load(13);
        // Pulling the rope down 1.5 units comes before the safe is tapped; the key inside it is
        // then used on the exit.
        DragBy("Wall/Rope", 0, -1.5f);
        Tap("Safe");
        Use("Opened/Key", "Exit");
        AssertOpened();
    }

    [Fact]
    public void Level014()
    {
        GameObject root = NewLevel(14);
        Level014Controller controller = Obj("Field", root, 0, 1).AddComponent<Level014Controller>();
        controller.field = controller.transform;
        Level014Node[] nodes = new Level014Node[3];
        for (int i = 0; i < 3; i++)
        {
            // Three nodes in a row at x -1, 0 and 1 inside the field.
            nodes[i] = Add<Level014Node>("Node" + i, controller.gameObject, i - 1, 0, 0.9f, 0.9f);
            nodes[i].controller = controller;
        }
        for (int i = 0; i < 2; i++)
        {
            Level014Element e = Obj("Element" + i, nodes[i].gameObject, 0, 0).AddComponent<Level014Element>();
            e.node = nodes[i];
            // Node i holds element i, and node i+1 requires that same element, so Node1 needs
            // Element0 and Node2 needs Element1.
            nodes[i].element = nodes[i + 1].requiredElement = e;
        }
        nodes[0].connections = new[] { Link(Level014Node.Direction.RIGHT, nodes[1]) };
        nodes[1].connections = new[] { Link(Level014Node.Direction.LEFT, nodes[0]), Link(Level014Node.Direction.RIGHT, nodes[2]) };
        nodes[2].connections = new[] { Link(Level014Node.Direction.LEFT, nodes[1]) };
        // Only nodes 1 and 2, the two with a required element, are listed with the controller.
        controller.nodes = new[] { nodes[1], nodes[2] };
        Load(14);
        // Node1 is dragged first, moving its element toward node 2, and then Node0's element
        // toward node 1.
        DragBy("Field/Node1", 0.5f, 0, 1);
        DragBy("Field/Node0", 0.5f, 0, 1);
        AssertOpened();
    }

    private static Level014Node.Connection Link(Level014Node.Direction d, Level014Node node)
    {
        // One link from a node: the neighbour reached in the given direction.
        return new Level014Node.Connection { direction = d, node = node };
    }
}
