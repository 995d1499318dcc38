/*
 * Builds and plays levels 50 to 64 the same way as the other level tests. Each test creates the
 * room's parts under a new level root, wires their fields, loads the level and drives it with
 * taps, drags, tilts and typed codes. Most tests check for a closed room after a wrong move and an
 * open one after the right moves. The helpers at the end build Level061 combinations, drag the
 * ball box onto a place, make a code keypad, throw darts, link Level054 buttons both ways, fade
 * sprites out and pick inventory cells. Some tests also count played sounds or read a texture
 * pixel to check side effects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Levels050To064 : Fixture
{
    [Fact]
    public void Level050()
    {
        // Obj is given a component type, and the GetComponent on the next lines reads that
        // controller back.
        GameObject board = Obj("Board", NewLevel(50), 0, 0, typeof(Level050Controller));
        Sprite sa = Sprite(), sb = Sprite();
        Level050Controller c = board.GetComponent<Level050Controller>();
        c.cells = new[] { Add<Level050Cell>("A", board, -1, 0), Add<Level050Cell>("B", board, 1, 0) };
        for (int i = 0; i < 2; i++)
        {
            c.cells[i].controller = c;
            // A shows sb but requires sa, and B shows sa but requires sb, so neither starts on its
            // required sprite. B also starts at rotation index 3.
            c.cells[i].GetComponent<SpriteRenderer>().sprite = i == 0 ? sb : sa;
            c.cells[i].requiredSprite = i == 0 ? sa : sb;
        }
        c.cells[1].rotationIndex = 3;
        Load(50);
        // Two taps on B alone must not solve the puzzle. After A and then B, the room opens and
        // the Success sound plays exactly once.
        Tap("Board/B", 0.4f);
        Tap("Board/B", 0.8f);
        AssertClosed();
        Tap("Board/A", 0.4f);
        Tap("Board/B", 2.2f);
        AssertOpened();
        Assert.Equal(1, Played("Success"));
    }

    [Fact]
    public void Level051()
    {
        GameObject root = NewLevel(51);
        Level051Controller c = Obj("Flags", root, 0, 0, typeof(Level051Controller)).GetComponent<Level051Controller>();
        c.flags = new Level051Flag[2];
        for (int i = 0; i < 2; i++)
        {
            Level051Flag f = c.flags[i] = Add<Level051Flag>("F" + i, root, i - 0.5f, 0);
            f.renderer = f.GetComponent<SpriteRenderer>();
            f.sprites = new[] { Sprite(), Sprite() };
            f.sprites[0].name = "Down";
            // Both flags name sprite 0 Down and sprite 1 Up, and both require Up. F0 starts at
            // index 0 and F1 at index 1.
            f.sprites[1].name = f.requiredName = "Up";
            f.currentIndex = i;
            f.controller = c;
        }
        Load(51);
        // F1 starts on Up, so after two taps it is expected back on Up while F0 is still Down. The
        // room stays closed until F0 is tapped.
        Tap("F1", 0.5f);
        Tap("F1", 0.5f);
        AssertClosed();
        Tap("F0", 0.5f);
        AssertOpened();
    }

    [Fact]
    public void Level052()
    {
        GameObject rack = Obj("Rack", NewLevel(52), 0, -3, typeof(Level052Controller));
        Level052Controller c = rack.GetComponent<Level052Controller>();
        c.weights = new[] { Add<Level052Weight>("W0", rack, -1, 4), Add<Level052Weight>("W1", rack, 1, 4) };
        // Only W0 gets a required index, 2. One tap leaves the room closed and a second opens it.
        c.weights[0].requiredIndex = 2;
        c.weights[0].controller = c.weights[1].controller = c;
        Load(52);
        Tap("Rack/W0", 0.6f);
        AssertClosed();
        Tap("Rack/W0", 0.6f);
        AssertOpened();
    }

    [Fact]
    public void Level053()
    {
        GameObject root = NewLevel(53);
        Entity tool = Add<Entity>("Tool", root, -1.5f, -2);
        Level053Controller c = Obj("Lights", root, 0, 0, typeof(Level053Controller)).GetComponent<Level053Controller>();
        Level053Latice lat = Add<Level053Latice>("Latice", root, 0, 1.5f, 2, 1);
        lat.renderer = lat.GetComponent<SpriteRenderer>();
        // The lattice's collider is shared with the controller and starts disabled.
        lat.collider = c.laticeCollider = lat.GetComponent<Collider2D>();
        lat.collider.enabled = false;
        Animator fire = Obj("Fire", root, 0, 0, typeof(Animator)).GetComponent<Animator>();
        // The controller and the lattice share one lights array.
        c.lights = lat.lights = new Level053Light[2];
        for (int i = 0; i < 2; i++)
        {
            Level053Light l = c.lights[i] = Add<Level053Light>("L" + i, root, i - 0.5f, -0.5f, 0.8f, 0.8f);
            // Each light starts faded out, uses the same Fire animator and takes the tool as its
            // item.
            l.renderer = Hidden(l);
            l.collider = l.GetComponent<Collider2D>();
            l.autogenAnimator = fire;
            l.controller = c;
            l.targetEntity = tool;
        }
        Load(53);
        // The tool goes on each light with a 2.6 s wait before the lattice is tapped.
        Tap("Tool", 0.5f);
        Pick(0);
        Tap("L0", 2.6f);
        Tap("L1", 2.6f);
        Tap("Latice", 1.2f);
        AssertOpened();
    }

    [Fact]
    public void Level054()
    {
        GameObject field = Obj("Field", NewLevel(54), 0, 0, typeof(Level054Field));
        Level054Field f = field.GetComponent<Level054Field>();
        f.buttons = new Level054Button[3];
        f.jumpers = new Level054Jumper[2];
        for (int i = 0; i < 3; i++)
        {
            // The buttons sit at x -1.5, 0 and 1.5, and the jumpers J0 and J1 sit between
            // neighbours at -0.75 and 0.75.
            f.buttons[i] = Add<Level054Button>("B" + i, field, 1.5f * i - 1.5f, 0, 0.6f, 0.6f);
            f.buttons[i].field = f;
            if (i < 2) f.jumpers[i] = Art("J" + i, field, 1.5f * i - 0.75f, 0).gameObject.AddComponent<Level054Jumper>();
        }
        // B0-B1 are joined through J0 and B1-B2 through J1, both ways.
        Link(f, 0, 1, 0);
        Link(f, 1, 2, 1);
        Load(54);
        // B1 then B0 must leave the room closed; B0, B1, B2 opens it.
        Tap("Field/B1");
        Tap("Field/B0", 1.1f);
        AssertClosed();
        Tap("Field/B0");
        Tap("Field/B1");
        Tap("Field/B2");
        AssertOpened();
    }

    [Fact]
    public void Level055()
    {
        GameObject root = NewLevel(55);
        Entity crank = Add<Entity>("Crank", root, -1.5f, -2, 0.5f, 0.5f);
        Level055Hole hole = Add<Level055Hole>("Hole", root, 0, 0.5f, 0.5f, 0.5f);
        Level055Handle handle = Add<Level055Handle>("Handle", root, 1.2f, -1.5f);
        Level055Door gate = Add<Level055Door>("Gate", root, -1.2f, 1);
        Level055Picture picture = Art("Picture", root, 0, 0.5f).gameObject.AddComponent<Level055Picture>();
        // The hole collider, the handle collider and the gate collider all start disabled.
        // hole.handleCollider and gate.handleCollider are the same collider.
        picture.speed = 40;
        picture.holeCollider = hole.GetComponent<Collider2D>();
        hole.targetEntity = crank;
        hole.handleRenderer = Hidden(handle);
        hole.handleCollider = gate.handleCollider = handle.GetComponent<Collider2D>();
        handle.rollet = Art("Shutter", root, 0, 0.271f).transform;
        handle.doorCollider = gate.GetComponent<Collider2D>();
        hole.handleCollider.enabled = handle.doorCollider.enabled = picture.holeCollider.enabled = false;
        Load(55);
        // The tilt and its 0.7 s wait come first; only then is the crank picked and used on the
        // hole.
        Host.Tilt(Vector3.up);
        Wait(0.7f);
        Tap("Crank", 0.5f);
        Pick(0);
        Tap("Hole", 0.6f);
        Vector2 c = Host.ScreenPoint(Find("Handle"));
        Host.Press(c + new Vector2(40, 0));
        // Sixty moves step 30 degrees (PI / 6) round a 40-pixel circle, starting from the press at
        // angle 0. That makes five full turns, and i = 60 gives angle 10 PI, back at the start
        // point.
        for (int i = 1; i <= 60; i++) Host.Move(c + new Vector2(Mathf.Cos(i * Mathf.PI / 6), Mathf.Sin(i * Mathf.PI / 6)) * 40);
        Host.Release();
        Wait(0.5f);
        Tap("Gate");
        AssertOpened();
    }

    [Fact]
    public void Level056()
    {
        GameObject root = NewLevel(56);
        // The table may move along x between -1.5 and 0, and the drag of -2 asks for more than
        // that range.
        Add<Level056Table>("Table", root, 0, -2.5f, 2, 1).xLimits = new Vector2(-1.5f, 0);
        Level056Box box = Add<Level056Box>("Box", root, 0.7f, -2.5f, 0.8f, 0.8f);
        // The box targets (1.7, -2.5) and covers the remote. The remote's collider starts
        // disabled, along with the tip's.
        box.targetPosition = new Vector3(1.7f, -2.5f, 0);
        box.remoteCollider = Add<Entity>("Remote", root, 0.7f, -2.5f, 0.5f, 0.5f).GetComponent<Collider2D>();
        Level056Tip tip = Add<Level056Tip>("Tip", root, 1.5f, 1.5f);
        tip.renderer = Hidden(tip);
        tip.collider = tip.GetComponent<Collider2D>();
        tip.collider.enabled = box.remoteCollider.enabled = false;
        tip.sprites = new[] { Sprite(), Sprite(), Sprite() };
        tip.targetEntity = box.remoteCollider.GetComponent<Entity>();
        Level056Wall wall = Add<Level056Wall>("Wall", root, -1.5f, 1.5f, 0.8f, 0.8f);
        wall.wire = Art("Wire", root, 0, 1.5f).gameObject;
        wall.wire.SetActive(false);
        wall.tip = tip;
        // The keypad is a UI Button whose click calls ShowKeyboard. The valid code 2580 names
        // OnUnlocked on Level056Keyboard, which holds the controller.
        GameObject keypad = Add<Button>("Keypad", root, 1.5f, -0.5f).gameObject;
        LevelKeyboardController kc = keypad.AddComponent<LevelKeyboardController>();
        keypad.GetComponent<Button>().onClick.AddListener(kc.ShowKeyboard);
        kc.validPassword = "2580";
        kc.onValidPasswordEntered = "OnUnlocked";
        kc.onValidPasswordEnteredComponent = keypad.AddComponent<Level056Keyboard>();
        keypad.GetComponent<Level056Keyboard>().controller = kc;
        Load(56);
        DragBy("Table", -2, 0);
        Tap("Wall", 0.6f);
        Tap("Box", 0.6f);
        Tap("Remote", 0.5f);
        Pick(0);
        Tap("Tip", 1.1f);
        // The tip shows the code's next sprite; the keypad itself is open from the start.
        Assert.Same(tip.sprites[1], Get<SpriteRenderer>("Tip").sprite);
        Tap("Keypad", 1.1f);
        // A wrong code is typed first and must leave the room closed.
        Type("0000");
        AssertClosed();
        Type("2580");
        AssertOpened();
    }

    [Fact]
    public void Level057()
    {
        GameObject root = NewLevel(57);
        Level057Field field = Obj("Field", root, 0, 5, typeof(Level057Field)).GetComponent<Level057Field>();
        Level057Keyboard keyboard = Add<Level057Keyboard>("Keyboard", root, 0, -2);
        keyboard.field = field.transform;
        keyboard.shadow = field.shadow = Art("Shadow", root, 0, 0, 4, 4);
        field.cells = new Level057Cell[3];
        for (int i = 0; i < 3; i++)
        {
            // (i + 1) % 3 stores C0 at index 1, C1 at 2 and C2 at 0. So cells holds C2, C0, C1,
            // the tap order that opens the room.
            Level057Cell cell = field.cells[(i + 1) % 3] = Add<Level057Cell>("C" + i, field.gameObject, i - 1, 0, 0.8f, 0.8f);
            cell.renderer = Hidden(cell);
            cell.collider = cell.GetComponent<Collider2D>();
            cell.fieldController = field;
        }
        Load(57);
        Tap("Keyboard", 0.9f);
        // A tap on C0 alone must not open the room and plays Error once.
        Tap("Field/C0", 0.7f);
        AssertClosed();
        Assert.Equal(1, Played("Error"));
        Tap("Field/C2", 0.4f);
        Tap("Field/C0", 0.4f);
        Tap("Field/C1", 1);
        AssertOpened();
    }

    [Fact]
    public void Level058()
    {
        GameObject root = NewLevel(58);
        Level058Box box = Add<Level058Box>("Box", root, 0, -2.5f, 1.2f, 1);
        // The box sits at z -1, slides along x from 0 to 1.5 and carries the hidden Iso item.
        box.transform.localPosition += Vector3.back;
        box.xLimits = new Vector2(0, 1.5f);
        box.openedSprite = Sprite(1.2f, 1);
        box.iso = Add<Entity>("Iso", box.gameObject, 0, 0, 0.4f, 0.4f).gameObject;
        box.iso.SetActive(false);
        Level058Wire wire = Add<Level058Wire>("Wire", root, -1.2f, 0.5f);
        Hidden(wire);
        wire.GetComponent<Collider2D>().enabled = false;
        // The wire starts faded and its collider is disabled. Its target and its wire entity are
        // the same WireItem.
        wire.targetEntity = wire.wireEntity = Add<Entity>("WireItem", root, 0, -2.5f, 0.4f, 0.4f);
        Level058PowerBox power = Add<Level058PowerBox>("Power", root, 1.2f, 0.2f);
        power.openedBox = Obj("Open", power.gameObject, 0, 0);
        power.openedBox.SetActive(false);
        // The handler sits in the hidden opened box, with y limits (0, -1).
        Add<Level058Handler>("Handler", power.openedBox, 0, 0, 0.4f, 0.6f).yLimits = new Vector2(0, -1);
        power.isoLeft = Add<Level058Iso>("IsoL", root, -1.5f, 1.8f, 0.5f, 0.5f);
        power.isoRight = Add<Level058Iso>("IsoR", root, 1.5f, 1.8f, 0.5f, 0.5f);
        // Both isolators start faded with their colliders disabled, and both take the single Iso
        // item. Their colliders are also handed to the wire.
        foreach (Level058Iso iso in new[] { power.isoLeft, power.isoRight })
        {
            iso.renderer = Hidden(iso);
            iso.targetEntity = box.iso.GetComponent<Entity>();
            iso.GetComponent<Collider2D>().enabled = false;
        }
        wire.isoLeftCollider = power.isoLeft.GetComponent<Collider2D>();
        wire.isoRightCollider = power.isoRight.GetComponent<Collider2D>();
        Load(58);
        // The picks go Iso then WireItem. The selects below use cell 1 for the wire and cell 0 for
        // the isolators.
        Tap("Box");
        Tap("Box/Iso", 0.5f);
        DragBy("Box", 1.5f, 0);
        Tap("WireItem", 0.5f);
        Pick(1);
        Tap("Wire", 0.6f);
        Pick(0);
        Tap("IsoL", 0.6f);
        Tap("IsoR", 0.6f);
        Tap("Power");
        // The last drag pulls the handler down 1.5 units inside the opened power box.
        DragBy("Power/Open/Handler", 0, -1.5f);
        AssertOpened();
    }

    [Fact]
    public void Level059()
    {
        GameObject root = NewLevel(59, doorCollider: true);
        Level059Minigame mg = Add<Level059Minigame>("Board", root, 0, 0.5f, 4.4f, 3);
        mg.transform.localPosition += Vector3.back;
        // The crosshair sits under an Aim object at (0, -1) and starts hidden. The dart icon list
        // is empty.
        mg.crosshair = Art("Cross", Obj("Aim", root, 0, -1), 0, 0, 0.2f, 0.2f).transform;
        mg.crosshair.gameObject.SetActive(false);
        mg.dartsIcons = new GameObject[0];
        mg.targets = new CircleCollider2D[4];
        for (int i = 0; i < 4; i++)
        {
            // Four round targets of radius 0.4 sit at x -1.5 to 1.5, y 1.2. The key sits behind T3
            // at (1.5, 1.2).
            mg.targets[i] = Art("T" + i, root, i - 1.5f, 1.2f, 0.8f, 0.8f).gameObject.AddComponent<CircleCollider2D>();
            mg.targets[i].radius = 0.4f;
        }
        // Both darts start off to the left at x -4.
        mg.darts = new[] { Add<Level059Dart>("D0", root, -4, 0, 0.2f, 0.2f), Add<Level059Dart>("D1", root, -4, 0, 0.2f, 0.2f) };
        mg.darts[0].minigame = mg.darts[1].minigame = mg;
        Entity key = Add<Entity>("Key", root, 1.5f, 1.2f, 0.3f, 0.3f);
        key.transform.localPosition += Vector3.forward;
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level002Door>().targetEntity = key;
        Load(59);
        // Two throws are made, the second 25 pixels right of T1's centre. The taps that follow
        // reach the darts by their paths under T0 and T1.
        Throw("T0", 0);
        Throw("T1", 0.25f);
        Tap("T0/D1");
        Tap("T1/D0");
        Throw("T1", 0);
        // This throw must play no HitBox sound.
        Assert.Equal(0, Played("HitBox"));
        // T2 is the last throw before the key is taken.
        Throw("T2", 0);
        Tap("Key", 0.5f);
        Pick(0);
        Tap("Door");
        AssertOpened();
    }

    [Fact]
    public void Level060()
    {
        GameObject root = NewLevel(60);
        Level060Bucket bucket = Add<Level060Bucket>("Bucket", root, 1.5f, -2.5f);
        bucket.targetEntity = Add<Entity>("Rag", root, -1.5f, -2.5f, 0.5f, 0.5f);
        // The wet item is an entity whose renderer starts off. It is given to the bucket and is
        // the item the dirt wants.
        SpriteRenderer wet = Art("Wet", root, 1.5f, -2.5f, 0.5f, 0.5f);
        wet.enabled = false;
        bucket.wet = wet.gameObject.AddComponent<Entity>();
        Level060Dirt dirt = Add<Level060Dirt>("Dirt", root, 0, 0.8f, 2, 1.6f);
        dirt.renderer = dirt.GetComponent<SpriteRenderer>();
        dirt.targetEntity = bucket.wet;
        Texture2D tex = dirt.renderer.sprite.texture;
        // Fills every pixel of the dirt texture with opaque brown, so a wipe has alpha to clear.
        tex.SetPixels32(Enumerable.Repeat(new Color32(90, 60, 30, 255), tex.width * tex.height).ToArray());
        Keypad(root, 1.5f, -0.8f, "4711");
        Load(60);
        Tap("Rag", 0.5f);
        Pick(0);
        Tap("Bucket", 0.5f);
        Pick(0);
        DragBy("Dirt", 0.8f, 0.5f);
        // After the drag, pixel (10, 10) must be fully transparent.
        Assert.Equal(0f, Get<SpriteRenderer>("Dirt").sprite.texture.GetPixel(10, 10).a);
        Tap("Keypad", 1.1f);
        Type("4711");
        AssertOpened();
    }

    [Fact]
    public void Level061()
    {
        GameObject root = NewLevel(61);
        Level061Box box = Add<Level061Box>("Box", root, -1.5f, -2.5f);
        // The ball starts far off at x -10, and both places have their renderers off.
        box.ball = Art("Ball", root, -10, 0, 0.3f, 0.3f).transform;
        box.places = new[] { Add<Level061Place>("P0", root, 0, 1.5f, 0.6f, 0.6f), Add<Level061Place>("P1", root, 1.2f, 1.5f, 0.6f, 0.6f) };
        foreach (Level061Place p in box.places) p.GetComponent<SpriteRenderer>().enabled = false;
        Level061Button b = Add<Level061Button>("Button", root, 1.5f, -1);
        b.spriteUp = b.spriteDown = Sprite();
        // There are two combinations: P0 on with P1 off, then P0 off with P1 on.
        b.combinations = new[] { Combo(box.places, true, false), Combo(box.places, false, true) };
        Transform tri = Art("Triangle", root, -1.8f, 1.8f, 0.2f, 0.2f).transform;
        // Set writes private fields by name: the triangle, and its two points K0 and K1, 0.4 apart
        // at y 1.8.
        Set(b, "_triangleTransform", tri);
        Set(b, "_trianglePoints", new[] { Obj("K0", root, -1.8f, 1.8f).transform, Obj("K1", root, -1.4f, 1.8f).transform });
        Load(61);
        // The first press, with the ball dropped on P1, does not match and leaves the room closed.
        Light("P1");
        Tap("Button");
        AssertClosed();
        Tap("P1");
        Light("P0");
        Tap("Button");
        Light("P1");
        Tap("Button");
        AssertOpened();
    }

    [Fact]
    public void Level062()
    {
        GameObject root = NewLevel(62);
        Level062Controller c = Obj("Pictures", root, 0, 0, typeof(Level062Controller)).GetComponent<Level062Controller>();
        for (int i = 0; i < 4; i++)
        {
            Level062Picture p = Add<Level062Picture>("P" + i, root, i - 1.5f, 1.5f, 0.8f, 0.8f);
            Hidden(p);
            // Four pictures start faded, with ids 0 to 3.
            p.id = i;
            p.controller = c;
        }
        Load(62);
        // P1 alone must not open the room; P0 to P3 followed by P0 again does.
        Tap("P1", 1.1f);
        AssertClosed();
        for (int i = 0; i < 4; i++) Tap("P" + i, 0.5f);
        Tap("P0");
        AssertOpened();
    }

    [Fact]
    public void Level063()
    {
        GameObject root = NewLevel(63);
        Level063Controller c = Obj("Lock", root, 0, 0, typeof(Level063Controller)).GetComponent<Level063Controller>();
        c.validPassword = "312";
        for (int i = 1; i <= 3; i++)
        {
            Level063Button b = Add<Level063Button>("B" + i, root, i - 2, -1.5f, 0.8f, 0.8f);
            // Buttons B1 to B3 carry the symbols 1 to 3.
            b.symb = i.ToString();
            b.controller = c;
        }
        Load(63);
        // The symbols entered run 2, then 3, 1, 2, 1. The password 312 comes right after the first
        // one.
        Tap("B2");
        AssertClosed();
        Tap("B3");
        Tap("B1");
        Tap("B2");
        Tap("B1");
        AssertOpened();
    }

    [Fact]
    public void Level064()
    {
        GameObject root = NewLevel(64);
        GameObject wall = Obj("Wall", root, 0, -2);
        // The rope and the mirror hang under a wall at y -2, and the mirror starts at local y 2.
        Add<Level064Rope>("Rope", wall, 1.5f, 2.5f, 0.3f, 1.5f).mirror = Art("Mirror", wall, -0.5f, 2, 1.2f, 1.2f).transform;
        Keypad(root, -1.5f, -2.5f, "1234");
        Load(64);
        DragBy("Wall/Rope", 0, -1);
        // Dragging the rope down one unit must leave the mirror at local y 0.7, to three decimal
        // places, which is 1.3 below its start.
        Assert.Equal(0.7f, Find("Wall/Mirror").transform.localPosition.y, 3);
        Tap("Keypad", 1.1f);
        Type("1234");
        AssertOpened();
    }

    /// <summary>
    /// Pairs places[i] with on[i] by index, so on needs at least as many values as there are
    /// places. Combo(places, true, false) makes P0 on and P1 off.
    /// </summary>
    static Level061Button.Combination Combo(Level061Place[] places, params bool[] on)
    {
        return new Level061Button.Combination { items = places.Select((p, i) => new Level061Button.CombinationItem { place = p, targetState = on[i] }).ToArray() };
    }

    // A drag from the box that releases the ball, a unit above the finger, over the place.
    void Light(string place)
    {
        // Worked in setup coordinates: P0 at (0, 1.5) minus Box at (-1.5, -2.5) is (1.5, 4), so
        // the drag is (1.5, 3).
        Vector3 d = Find(place).transform.position - Find("Box").transform.position;
        DragBy("Box", d.x, d.y - 1);
    }

    // The keyboard opener the game's prefabs reuse: a tap shows the keyboard, the code opens the room.
    static void Keypad(GameObject root, float x, float y, string code)
    {
        // Level006Keyboard is the handler. The code string becomes the password, which the tests
        // type after tapping Keypad.
        LevelKeyboardController kc = Add<Level006Keyboard>("Keypad", root, x, y).gameObject.AddComponent<LevelKeyboardController>();
        kc.validPassword = code;
        kc.onValidPasswordEntered = "OnLockOpened";
        kc.onValidPasswordEnteredComponent = kc.GetComponent<Level006Keyboard>();
    }

    // A throw: the crosshair shows half a unit above the finger.
    void Throw(string target, float dx)
    {
        // dx is in units at 100 pixels each, matching the -50 pixel offset that puts the crosshair
        // on the target. A dx of 0.25 lands 25 pixels right.
        Host.Tap(Host.ScreenPoint(Find(target)) + new Vector2(dx * 100, -50));
        Wait(1);
    }

    /// <summary>
    /// Adds a link each way between buttons a and b through jumper j, appending so that earlier
    /// links stay; a null links array starts empty. Link(f, 0, 1, 0) gives B0 a link to B1 and B1 a
    /// link to B0, both via J0. The later Link(f, 1, 2, 1) leaves B1 with two links.
    /// </summary>
    static void Link(Level054Field f, int a, int b, int j)
    {
        foreach (int[] p in new[] { new[] { a, b }, new[] { b, a } })
        {
            Level054Button.Link l = new Level054Button.Link { linkedButton = f.buttons[p[1]], jumper = f.jumpers[j] };
            Level054Button from = f.buttons[p[0]];
            // Append builds a new sequence, so links is replaced by a longer array each time.
            from.links = (from.links ?? new Level054Button.Link[0]).Append(l).ToArray();
        }
    }

    // A sprite that starts faded out.
    static SpriteRenderer Hidden(Component c)
    {
        // Only the alpha is zeroed, with RGB set to white. The renderer is returned so callers can
        // store it, and the component must carry a SpriteRenderer.
        SpriteRenderer r = c.GetComponent<SpriteRenderer>();
        r.color = new Color(1, 1, 1, 0);
        return r;
    }

    static void Pick(int cell)
    {
        // Taps inventory cell number cell by its path and waits 0.2 s, as Select does in the other
        // level tests.
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell" + cell));
        Wait(0.2f);
    }
}
