/*
 * Builds each puzzle room for levels 32 to 48 in code and plays it through. NewLevel makes the
 * room root, Add, Obj and Art place named parts at given positions, and the parts' fields are
 * wired together before Load starts the level. Each test then drives taps, drags, tilts and
 * inventory selections through Host and the fixture helpers. Most tests first check that a wrong
 * move leaves the room closed, then check that the right moves open it. The names given to parts
 * are the paths that Tap and Find use later, and Select picks an inventory cell between steps.
 */
using UnityEngine;
using Xunit;

public class Levels032To048 : Fixture
{
    /// <summary>
    /// Taps inventory cell i by its path under /Interface/Inventory and waits 0.2 s before the next
    /// step. Cells count from 0, so Select(1) is the second cell.
    /// </summary>
    private static void Select(int i)
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell" + i));
        Host.Seconds(0.2f);
    }

    [Fact]
    public void Level032()
    {
        GameObject root = NewLevel(32);
        Level032Keyboard pad = Add<Level032Keyboard>("Pad", root, 1, -1, 0.6f, 0.6f);
        pad.hint = Art("Hint", root, -1, 1);
        LevelKeyboardController kc = pad.gameObject.AddComponent<LevelKeyboardController>();
        // The correct code is 4170. OnLockOpened and the pad are set as the handler named for a
        // valid entry.
        kc.validPassword = "4170";
        kc.onValidPasswordEntered = "OnLockOpened";
        kc.onValidPasswordEnteredComponent = pad;
        Load(32);
        Tap("Pad", 1.2f);
        // The wrong code must leave the room closed; only 4170, typed after it, may open it.
        Type("1234");
        AssertClosed();
        Type("4170");
        AssertOpened();
    }

    [Fact]
    public void Level033()
    {
        GameObject root = NewLevel(33);
        Level033Controller c = Obj("Panel", root, 0, 0).AddComponent<Level033Controller>();
        Level033Button[] b = new Level033Button[4];
        for (int i = 0; i < 4; i++)
        {
            // Buttons sit one unit apart starting at x -1.5, so B0 to B3 are at -1.5, -0.5, 0.5
            // and 1.5 under the panel.
            b[i] = Add<Level033Button>("B" + i, c.gameObject, -1.5f + i, 0, 0.8f, 0.8f);
            b[i].controller = c;
        }
        // The solution order is B2, B0, B3, B1. The test first taps B1 alone, the last button of
        // that order, and expects the room to stay closed.
        c.sequence = new[] { b[2], b[0], b[3], b[1] };
        Load(33);
        Tap("Panel/B1", 0.6f);
        AssertClosed();
        // The taps follow c.sequence by name, one second apart.
        foreach (string n in new[] { "B2", "B0", "B3", "B1" }) Tap("Panel/" + n, 1);
        AssertOpened();
    }

    [Fact]
    public void Level034()
    {
        GameObject root = NewLevel(34, doorCollider: true);
        Entity hammer = Add<Entity>("Hammer", root, 1.6f, -2.5f, 0.5f, 0.5f);
        Entity lighter = Add<Entity>("Lighter", root, 1.6f, 1.8f, 0.5f, 0.5f);
        Entity dynamite = Add<Entity>("Dynamite", root, -1.6f, -1.5f, 0.5f, 0.5f);
        // The box takes the hammer. boxOpened and dynamite are the objects the test expects it to
        // reveal, and both start hidden below.
        Level034Box box = Add<Level034Box>("Box", root, -1.6f, -2.5f, 0.8f, 0.8f);
        box.targetEntity = hammer;
        box.boxOpened = Obj("Opened", box.gameObject, 0, 0);
        box.dynamite = dynamite.gameObject;
        // Charge needs the lighter and holds the room's door and a broken sprite. It starts hidden
        // and is tapped last.
        Level034Dynamite charge = Add<Level034Dynamite>("Charge", root, 0, 0, 0.5f, 0.5f);
        charge.targetEntity = lighter;
        charge.door = root.GetComponent<LevelController>().door;
        charge.brokenSprite = Sprite(2, 3);
        // The door takes the dynamite item and refers to the charge object.
        Level034Door door = charge.door.gameObject.AddComponent<Level034Door>();
        door.targetEntity = dynamite;
        door.dynamite = charge.gameObject;
        // The revealed parts are made inactive only after their fields are set.
        box.boxOpened.SetActive(false);
        dynamite.gameObject.SetActive(false);
        charge.gameObject.SetActive(false);
        Load(34);
        // The hammer and lighter are picked up first. A tap on the box with cell 1 selected must
        // leave the dynamite hidden; only after that does cell 0 go on the box.
        Tap("Hammer", 0.5f);
        Tap("Lighter", 0.5f);
        Select(1);
        Tap("Box");
        Assert.False(Find("Dynamite").activeSelf);
        Select(0);
        Tap("Box");
        // The dynamite is picked and used on the door, then cell 1 goes on the charge, with a
        // one-second wait before the check.
        Tap("Dynamite", 0.5f);
        Select(0);
        Tap("Door");
        Select(1);
        Tap("Charge", 1);
        AssertOpened();
    }

    [Fact]
    public void Level035()
    {
        GameObject root = NewLevel(35);
        Level035Controller c = Obj("Panel", root, 0, 0).AddComponent<Level035Controller>();
        c.colors = new[] { Sprite(), Sprite(), Sprite(), Sprite() };
        c.buttons = new Level035Button[3];
        // taps[i] is both the number of test taps on button i and the step used to work out its
        // required colour index.
        int[] taps = { 2, 3, 2 };
        for (int i = 0; i < 3; i++)
        {
            Level035Button b = c.buttons[i] = Add<Level035Button>("B" + i, c.gameObject, i - 1, 0, 0.8f, 0.8f);
            b.controller = c;
            b.color = b.GetComponent<SpriteRenderer>();
            // B0 starts at colour index 0 and the others at 1. With four colours and taps {2, 3,
            // 2}, the required indexes are (0+2)%4 = 2, (1+3)%4 = 0 and (1+2)%4 = 3.
            b.index = i == 0 ? 0 : 1;
            b.requiredIndex = (b.index + taps[i]) % 4;
        }
        Load(35);
        // Each button is tapped as many times as its taps entry, which the setup counts as one
        // index step per tap.
        for (int i = 0; i < 3; i++)
        {
            for (int k = 0; k < taps[i]; k++) Tap("Panel/B" + i);
        }
        AssertOpened();
    }

    [Fact]
    public void Level036()
    {
        GameObject root = NewLevel(36);
        Level036Controller c = Obj("Rings", root, 0, 0).AddComponent<Level036Controller>();
        Transform[] t = new Transform[9];
        // These are the start angles of the three rings. Each one plus its spin in the comment
        // below makes 360, for example 236 + 124.
        float[] z = { 236, 267, 298 };
        for (int i = 0; i < 3; i++)
        {
            t[i] = Obj("C" + i, c.gameObject, 0, 0).transform;
            t[i].localRotation = Quaternion.Euler(0, 0, z[i]);
            // t holds the rings at 0 to 2, their L children at 3 to 5 and their R children at 6 to
            // 8, matching the field assignments below.
            t[3 + i] = Obj("L", t[i].gameObject, -0.5f, 0).transform;
            t[6 + i] = Obj("R", t[i].gameObject, 0.5f, 0).transform;
        }
        c.circle00 = t[0]; c.circle01 = t[1]; c.circle02 = t[2];
        c.circle00Left = t[3]; c.circle01Left = t[4]; c.circle02Left = t[5];
        c.circle00Right = t[6]; c.circle01Right = t[7]; c.circle02Right = t[8];
        c.button = Add<Level036Button>("Button", root, 1.6f, -2.5f, 0.6f, 0.6f);
        c.button.controller = c;
        c.button.normal = Obj("Normal", c.button.gameObject, 0, 0);
        c.button.down = Obj("Down", c.button.gameObject, 0, 0);
        Load(36);
        // Held 61 frames the power spins the rings 124, 93 and 62 degrees in all.
        Host.Press(Host.ScreenPoint(Find("Button")));
        // The button is held two seconds, then there is a further 3.5 s wait before the check.
        Wait(2);
        Host.Release();
        Wait(3.5f);
        AssertOpened();
    }

    [Fact]
    public void Level037()
    {
        GameObject root = NewLevel(37);
        // The picture hides the handle and the mini door hides the tool.
        Entity handle = Add<Entity>("Handle", root, 1.5f, 1.5f, 0.4f, 0.4f);
        Entity tool = Add<Entity>("Tool", root, -1.5f, -2.5f, 0.4f, 0.4f);
        // Pushed one unit along z, the handle and the tool sit behind the parts that share their x
        // and y.
        handle.transform.localPosition += Vector3.forward;
        tool.transform.localPosition += Vector3.forward;
        Add<Level037Picture>("Picture", root, 1.5f, 1.5f).speed = 3;
        Level037MiniDoor mini = Add<Level037MiniDoor>("MiniDoor", root, -1.5f, -2.5f);
        mini.handle = handle;
        mini.handleOnDoor = Obj("HandleOnDoor", mini.gameObject, 0, 0);
        mini.handleOnDoor.SetActive(false);
        mini.bottomBounce = -2.5f;
        Level037Controller c = root.AddComponent<Level037Controller>();
        for (int i = 0; i < 3; i++)
        {
            // Three planks sit one unit apart at y -1, 0 and 1, and each needs the tool.
            Level037Plank p = Add<Level037Plank>("P" + i, root, 0, i - 1, 1.8f, 0.4f);
            p.controller = c;
            p.targetEntity = tool;
        }
        Load(37);
        // Twenty tilts alternate x between -0.5 and 0.5 with y at -1, 0.15 s apart, giving about 3
        // s of downward shaking.
        for (int i = 0; i < 20; i++)
        {
            Host.Tilt(new Vector3(i % 2 - 0.5f, -1, 0));
            Wait(0.15f);
        }
        Wait(1);
        // The handle is picked into cell 0 and used on the mini door.
        Tap("Handle", 0.5f);
        Select(0);
        Tap("MiniDoor");
        // In help mode a drag moves the hint on once; a press without a drag does not.
        HelpController help = Host.Prefab("Help").AddComponent<HelpController>();
        for (int i = 0; i < 3; i++)
        {
            // Three frames are made, each touching its own transform within a radius of 100.
            HelpFrame f = Obj("F" + i, help.gameObject, 0, 0).AddComponent<HelpFrame>();
            f.touchPoints = new[] { f.transform };
            f.touchUpRadius = 100;
        }
        HelpManager.Instance.InitializeHelp(help);
        // A drag is followed by a plain tap. The assertion then checks that child 1 of the
        // container's first child is active.
        DragBy("MiniDoor", 0, 1.5f);
        Tap("MiniDoor");
        Assert.True(GameObject.Find("/Interface/HelpContainer").transform.GetChild(0).GetChild(1).gameObject.activeSelf);
        Tap("Tool", 0.5f);
        Select(0);
        // The tool in cell 0 goes on each plank in turn, 0.7 s apart.
        for (int i = 0; i < 3; i++) Tap("P" + i, 0.7f);
        AssertOpened();
    }

    [Fact]
    public void Level038()
    {
        GameObject root = NewLevel(38, doorCollider: true);
        Level038Controller c = root.AddComponent<Level038Controller>();
        Level038Box[] b = new Level038Box[3];
        for (int i = 0; i < 3; i++)
        {
            // The boxes sit at x -1.5, 0 and 1.5. Each gets an inactive Open object as its first
            // child.
            b[i] = Add<Level038Box>("B" + i, root, 1.5f * i - 1.5f, -2.5f);
            b[i].controller = c;
            Obj("Open", b[i].gameObject, 0, 0).SetActive(false);
        }
        // The order is B1, B2, B0. Tapping B1 then B0 breaks it, so B1's Open child must stay
        // hidden.
        c.sequence = new[] { b[1], b[2], b[0] };
        Level038Door door = c.GetComponent<LevelController>().door.gameObject.AddComponent<Level038Door>();
        // The key sits under B0's Open child (child 0) at z -1, so it stays inactive until that
        // parent is shown. The door takes the key.
        door.targetEntity = Add<Entity>("Key", b[0].transform.GetChild(0).gameObject, 0, 0, 0.4f, 0.4f);
        door.targetEntity.transform.localPosition = Vector3.back;
        door.hint = Art("Hint", root, 1.6f, 1.8f);
        Load(38);
        Tap("B1");
        Tap("B0");
        Assert.False(Find("B1/Open").activeSelf);
        foreach (string n in new[] { "B1", "B2", "B0" }) Tap(n);
        Tap("B0/Open/Key", 0.5f);
        Select(0);
        Tap("Door");
        AssertOpened();
    }

    [Fact]
    public void Level040()
    {
        GameObject root = NewLevel(40);
        Level040Controller c = Obj("Field", root, 0, 0).AddComponent<Level040Controller>();
        c.field = c.transform;
        c.buttons = new Level040Button[4];
        c.figures = new SpriteRenderer[4];
        // at tracks each button's index. The test advances it by one modulo 7 per tap, mirroring
        // what it expects each button to do.
        int[] at = { 6, 6, 6, 0 };
        for (int i = 0; i < 4; i++)
        {
            c.buttons[i] = Add<Level040Button>("B" + i, c.gameObject, i - 1.5f, 0, 0.8f, 0.5f);
            c.buttons[i].controller = c;
            c.buttons[i].index = at[i];
            c.figures[i] = Art("F" + i, c.gameObject, i - 1.5f, -3);
        }
        Load(40);
        // Each row is a target state for B0 to B3. From {6, 6, 6, 0}, the first row {0, 6, 6, 0}
        // needs one tap on B0 (6 wraps to 0). The second row needs one tap on B0, none on B1, one
        // on B2 and five on B3.
        int[][] rows = { new[] { 0, 6, 6, 0 }, new[] { 1, 6, 0, 5 }, new[] { 5, 1, 0, 6 }, new[] { 4, 2, 1, 6 } };
        foreach (int[] row in rows)
        {
            for (int i = 0; i < 4; i++)
            {
                // The loop taps until at[i] equals row[i], so a button that is already there gets
                // no tap.
                for (; at[i] != row[i]; at[i] = (at[i] + 1) % 7) Tap("Field/B" + i, 0.5f);
            }
        }
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level041()
    {
        GameObject root = NewLevel(41);
        Level041Controller c = Obj("Grid", root, 0, 0).AddComponent<Level041Controller>();
        c.contacts = new GameObject[2];
        for (int i = 0; i < 24; i++)
        {
            // There are 24 cells in four columns, 0.6 units apart. i % 4 picks the column and i /
            // 4 the row, so C6 is at (0.3, 0.9).
            Level041Cell cell = Add<Level041Cell>("C" + i, c.gameObject, i % 4 * 0.6f - 0.9f, 1.5f - i / 4 * 0.6f, 0.6f, 0.6f);
            cell.controller = c;
            cell.renderer2d = cell.GetComponent<SpriteRenderer>();
            // C3 is named Key, C2 and C7 carry element names, C6 and C11 are Lock, and all others
            // are Wall. The names are set on each cell's sprite.
            cell.renderer2d.sprite.name = i == 3 ? "Key" : i == 2 ? "Element03" : i == 7 ? "Element02" : i == 6 || i == 11 ? "Lock" : "Wall";
            // i / 11 maps C6 to contact 0 and C11 to contact 1.
            if (i == 6 || i == 11) cell.contact = c.contacts[i / 11] = Obj("Contact", cell.gameObject, 0, 0);
        }
        Load(41);
        // One turn of C7 and two of C2 wire the key (C3) to the locks C11 and C6.
        Tap("Grid/C7", 0.4f);
        Tap("Grid/C2", 0.4f);
        Tap("Grid/C2", 1);
        AssertOpened();
    }

    [Fact]
    public void Level042()
    {
        GameObject root = NewLevel(42);
        Level042Button b = Add<Level042Button>("Button", root, 1.6f, -2.5f, 0.6f, 0.6f);
        b.planks = new Level042Plank[4];
        for (int i = 0; i < 4; i++)
        {
            // The planks are stacked 0.6 apart from y 1.5. Each has a selector and markers M0 to
            // M3 at x -1, -0.4, 0.2 and 0.8, holding values 0 to 3.
            Level042Plank p = b.planks[i] = Add<Level042Plank>("P" + i, root, 0, 1.5f - 0.6f * i, 3, 0.4f);
            p.selector = Obj("Selector", p.gameObject, -1, 0).transform;
            p.values = new Level042Plank.Value[4];
            for (int k = 0; k < 4; k++) p.values[k] = new Level042Plank.Value { val = k, position = Obj("M" + k, p.gameObject, 0.6f * k - 1, 0).transform };
        }
        b.results = new[] { Add<Level042Result>("R0", root, -1, -2.5f), Add<Level042Result>("R1", root, 0, -2.5f) };
        // Result R0 requires 1 and R1 requires -1.
        b.results[0].requiredValue = 1;
        b.results[1].requiredValue = -1;
        b.removable = new[] { Obj("Cover", root, 0, 0).transform };
        Load(42);
        // Pressing the button before any plank is tapped must leave the room closed.
        Tap("Button");
        AssertClosed();
        Tap("P0");
        Tap("Button");
        Tap("P2");
        Tap("P3");
        Tap("P3");
        // 1 + 0 - 1 * 2
        Tap("Button");
        AssertOpened();
    }

    [Fact]
    public void Level043()
    {
        GameObject root = NewLevel(43);
        Add<Level043Door>("Cab", root, -1.5f, -2.5f, 0.5f, 0.8f);
        Entity cloth = Add<Entity>("Cloth", root, -1.5f, -2.5f, 0.4f, 0.4f);
        // The cloth sits one unit behind the cab, at the same x and y.
        cloth.transform.localPosition += Vector3.forward;
        Level043Tv tv = Add<Level043Tv>("Tv", root, 0, 1.2f, 1.6f, 1);
        tv.targetEntity = cloth;
        Level043Wire wire = Add<Level043Wire>("Wire", root, 0, 1.2f, 0.4f, 0.4f);
        wire.targetEntity = Add<Entity>("WireItem", root, 1.6f, 1.8f, 0.4f, 0.4f);
        wire.transform.localPosition += Vector3.forward;
        // The screen holds two tapes at x -0.5 and 0.5 over the TV. Each needs the tape item and
        // is tied to the wire.
        Level043TouchScreen screen = Add<Level043TouchScreen>("Screen", root, 1.5f, -2.5f, 0.6f, 0.6f);
        screen.tapes = new Level043Tape[2];
        Entity tape = Add<Entity>("TapeItem", root, 1.6f, -1.5f, 0.4f, 0.4f);
        for (int i = 0; i < 2; i++)
        {
            Level043Tape t = screen.tapes[i] = Add<Level043Tape>("T" + i, root, i - 0.5f, 1.2f, 0.3f, 0.3f);
            t.targetEntity = tape;
            t.wire = wire;
            t.transform.localPosition += Vector3.forward;
        }
        screen.openedBox = Obj("Box", screen.gameObject, 0, 0);
        // The inner button sits at z -1 inside the box, which starts inactive and is tapped only
        // after the screen.
        Add<Level043Button>("Button", screen.openedBox, 0, 0, 0.3f, 0.3f).transform.localPosition = Vector3.back;
        screen.openedBox.SetActive(false);
        Load(43);
        // After the cab opens, the cloth, wire item and tape item are picked in that order. The
        // later selects use cells 0, 1 and 2 in the same order.
        Tap("Cab", 1);
        Tap("Cloth");
        Tap("WireItem");
        Tap("TapeItem", 0.5f);
        Select(0);
        // Each drag event cleans 0.01 of the screen: 130 moves give over 101 events.
        Vector2 a = Host.ScreenPoint(Find("Tv"));
        // The drag runs 140 pixels across the TV's centre in 130 moves.
        Host.Drag(a - new Vector2(70, 0), a + new Vector2(70, 0), 130);
        Wait(1.2f);
        Select(1);
        Tap("Wire");
        Select(2);
        Tap("T0");
        Tap("T1");
        Tap("Screen");
        Tap("Screen/Box/Button", 1);
        AssertOpened();
    }

    [Fact]
    public void Level044()
    {
        GameObject root = NewLevel(44, doorCollider: true);
        Level044Rope rope = Add<Level044Rope>("Rope", root, 1.8f, 1, 0.3f, 1);
        rope.panel = Art("Panel", root, 0, 1.6f, 2, 1).transform;
        // The panel gets its own 2 by 1 collider, matching the size of its art.
        rope.panel.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        // The panel hides the key; the key opens the door as in level 2.
        Entity key = Add<Entity>("Key", root, 0, 1.6f, 0.4f, 0.4f);
        key.transform.localPosition += Vector3.forward;
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level002Door>().targetEntity = key;
        Load(44);
        // A tap on the key while the panel covers it must not put the key in cell 0.
        Tap("Key");
        Assert.Null(GameManager.Instance.GetInventoryController().cells[0].GetEntity());
        // Pulling the rope with a 1.6 s wait comes before the key can be picked.
        Tap("Rope", 1.6f);
        Tap("Key", 0.5f);
        Select(0);
        Tap("Door");
        AssertOpened();
    }

    [Fact]
    public void Level046()
    {
        GameObject root = NewLevel(46);
        Level046PathPoint[] p = new Level046PathPoint[3];
        string[] names = { "Point00", "Point01", "Point11" };
        // Point00 is at (-1.5, -3), Point01 at (1.5, -3) and Point11 at (1.5, -1). The only path
        // runs right from 00 to 01, then up to 11.
        for (int i = 0; i < 3; i++) p[i] = Obj(names[i], root, i == 0 ? -1.5f : 1.5f, i == 2 ? -1 : -3).AddComponent<Level046PathPoint>();
        p[0].connections = new[] { new Level046PathPoint.Connection { point = p[1], direction = Level046PathPoint.Direction.RIGHT } };
        p[1].connections = new[] { new Level046PathPoint.Connection { point = p[2], direction = Level046PathPoint.Direction.TOP } };
        Level046Platform platform = Art("Platform", root, 0, 0).gameObject.AddComponent<Level046Platform>();
        platform.currentPoint = p[0];
        Obj("Bed", platform.gameObject, 0, 0);
        Level046Lever[] lever = { Add<Level046Lever>("L0", root, -1.5f, 1.5f, 0.3f, 0.8f), Add<Level046Lever>("L1", root, 1.5f, 1.5f, 0.3f, 0.8f) };
        // L0 is set to RIGHT and L1 to TOP, matching the two links, so one drag on each walks the
        // whole path.
        lever[0].rightLeverDirection = Level046PathPoint.Direction.RIGHT;
        lever[1].leftLeverDirection = Level046PathPoint.Direction.TOP;
        lever[0].platform = lever[1].platform = platform;
        platform.levers = new Collider2D[] { lever[0].GetComponent<Collider2D>(), lever[1].GetComponent<Collider2D>() };
        Load(46);
        // The drags are in pixels: 15 to the right, then 15 to the left.
        DragBy("L0", 0.15f, 0, 1.2f);
        DragBy("L1", -0.15f, 0, 1.2f);
        // The platform must end exactly on Point11's position.
        Assert.Equal(Find("Point11").transform.position, Find("Platform").transform.position);
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level047()
    {
        GameObject root = NewLevel(47, doorCollider: true);
        Level047Box table = Add<Level047Box>("Table", root, 1.5f, -2.5f, 0.8f, 0.6f);
        table.openedState = Obj("Open", table.gameObject, 0, 0);
        Entity craneItem = Add<Entity>("CraneItem", table.openedState, 0, 0, 0.4f, 0.4f);
        craneItem.transform.localPosition = Vector3.back;
        table.openedState.SetActive(false);
        Level047Crane crane = Add<Level047Crane>("Crane", root, -1.5f, 1.5f, 0.8f, 0.8f);
        crane.targetEntity = craneItem;
        crane.water = Art("Water", crane.gameObject, 0, -0.3f);
        // The water box and the frozen box wait behind the crane and the fridge.
        crane.boxWater = Add<Entity>("BoxWater", root, -1.5f, 1.5f, 0.4f, 0.4f);
        Level047Fridge fridge = Add<Level047Fridge>("Fridge", root, -1.5f, -2.5f, 0.8f, 1.2f);
        fridge.targetEntity = crane.boxWater;
        Level047FridgeIce ice = Add<Level047FridgeIce>("Ice", fridge.gameObject, 0, 0.4f, 0.5f, 0.3f);
        ice.frozenBox = Add<Entity>("FrozenBox", root, -1.5f, -2.1f, 0.4f, 0.4f);
        // The ice script starts disabled. The clock holds both the ice and the fridge.
        ice.enabled = false;
        ice.transform.localPosition += Vector3.back;
        ice.frozenBox.transform.localPosition += Vector3.forward;
        crane.boxWater.transform.localPosition += Vector3.forward;
        Level047Clock clock = Add<Level047Clock>("Clock", root, 1.5f, 1.5f, 0.6f, 0.6f);
        clock.fridge = fridge;
        clock.fridgeIce = ice;
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level002Door>().targetEntity = ice.frozenBox;
        Load(47);
        // The table opens and its crane item goes on the crane. Two more crane taps follow with
        // waits of 3.1 s and 0.5 s, then cell 0 goes on the fridge.
        Tap("Table");
        Tap("Table/Open/CraneItem", 0.5f);
        Select(0);
        Tap("Crane", 0.6f);
        Tap("Crane", 3.1f);
        Tap("Crane", 0.5f);
        Select(0);
        Tap("Fridge", 0.6f);
        // The clock tap waits 4.1 s before the ice is tapped. The frozen box taken from it is the
        // door's target item.
        Tap("Clock", 4.1f);
        Tap("Fridge/Ice", 0.5f);
        Select(0);
        Tap("Door");
        AssertOpened();
    }

    [Fact]
    public void Level048()
    {
        GameObject root = NewLevel(48);
        Level048Controller c = Obj("Board", root, 0, 0).AddComponent<Level048Controller>();
        Level048Cell[] cell = new Level048Cell[3];
        for (int i = 0; i < 3; i++)
        {
            cell[i] = Add<Level048Cell>("C" + i, c.gameObject, 1.5f * i - 1.5f, -2.5f);
            cell[i].controller = c;
        }
        // The links form a chain C0-C1-C2. C0 starts with the red point, and only C2 is checked,
        // requiring the red sprite.
        cell[0].links = new[] { cell[1] };
        cell[1].links = new[] { cell[0], cell[2] };
        cell[2].links = new[] { cell[1] };
        cell[0].currentPoint = Art("Red", cell[0].gameObject, 0.116f, -0.058f, 0.5f, 0.5f);
        cell[2].requiredPoint = cell[0].currentPoint.sprite;
        c.cellsToCheck = new[] { cell[2] };
        Load(48);
        // C2 is not in C0's links, and this direct pair must leave the room closed.
        Tap("Board/C0");
        Tap("Board/C2", 0.6f);
        AssertClosed();
        // The taps C0, C1, C1, C2 then follow the links one step at a time.
        foreach (string n in new[] { "C0", "C1", "C1", "C2" }) Tap("Board/" + n, 0.6f);
        Wait(1);
        AssertOpened();
    }
}
