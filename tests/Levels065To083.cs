/*
 * Builds small scenes for levels 065 to 083 in code, one test per level. Each test wires that
 * level's component fields by hand under the root from NewLevel, calls Load, and then drives input
 * through Host presses, moves and releases and the fixture's Tap, DragBy, Use and Turn helpers.
 * Most tests first make a wrong or partial move and assert the level is still closed, then finish
 * the right sequence and assert it opened. Waits after actions give timed responses room to run
 * before the next step or assertion. The private helpers at the top build the pieces several tests
 * share: small items, horizontal drag covers, single-press strokes, level 079 links and level 080
 * gem data.
 */
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class Levels065To083 : Fixture
{
    // Presses the item (it flies to the first free cell), selects that cell and taps the target.
    private static T Item<T>(string name, GameObject parent, float x, float y) where T : Component
    {
        // Every item gets the same 0.4 by 0.3 size, so callers only choose the name, the parent
        // and the local position.
        return Add<T>(name, parent, x, y, 0.4f, 0.3f);
    }

    // A cover in front of the item at x, dragged sideways.
    private static T Cover<T>(string name, GameObject root, float x) where T : DragBehaviour
    {
        // The cover is placed at y -2 with a 1.2 by 1 size, the same row where Level065, Level068
        // and Level072 put their items, so it overlaps an item created at the same x.
        T b = Add<T>(name, root, x, -2, 1.2f, 1);
        // Shifts the cover by -1 on z relative to items created at z 0, putting it in front of the
        // item it hides.
        b.transform.localPosition += Vector3.back;
        // The drag moves the cover's own transform, not a separate target.
        b.dragTarget = b.transform;
        b.dragDirection = DragBehaviour.Direction.Horizontal;
        // The range is -2 to 2; Level065 drags from 1.5 to -0.5 and Level068 from -1.5 to 0.5, so
        // both end inside it.
        b.horizontalLimits = new Vector2(-2, 2);
        b.onDragSound = "";
        return b;
    }

    // Presses at r units right of the object's centre and circles it by the given degrees.
    // One press over the objects in turn, released at the last.
    private void Stroke(params string[] path)
    {
        // The press starts on path[0]. The loop then moves over every entry, including path[0]
        // again, so a stroke of N names visits N points under a single press.
        Host.Press(Host.ScreenPoint(Find(path[0])));
        foreach (string p in path) Host.Move(Host.ScreenPoint(Find(p)));
        // Releasing after the loop ends the stroke on the last name, and the short wait lets the
        // result register before the caller asserts.
        Host.Release();
        Wait(0.2f);
    }

    private static Level079Cell.Link Link(Level079Cell.Direction d, Level079Cell cell)
    {
        // The link pairs a direction with the neighbouring cell; Level079 builds each cell's link
        // list from these.
        return new Level079Cell.Link { direction = d, cell = cell };
    }

    // A navigation arrow of level 079, by its name: the arrows move under the lit cell.
    private static void Arrow(string name, float wait = 0.3f)
    {
        // GameObject.Find searches by bare name and returns only active objects, so an arrow can
        // be found only after its inactive Navigation parent (Level079) has been shown.
        Host.Tap(GameObject.Find(name));
        Wait(wait);
    }

    private static Level080Controller.GemData Gem(Level080Controller c, int i, Level080Controller.PuzzleColor color)
    {
        // This reads c.gems[i], so c.gems must be assigned before any call; Level080 assigns it
        // two statements before building the steps.
        return new Level080Controller.GemData { gem = c.gems[i], color = color };
    }

    [Fact]
    public void Level065()
    {
        GameObject root = NewLevel(65);
        // The cover sits at x 1.5, directly over the Disk created two lines below at (1.5, -2).
        Cover<Level065Books>("Books", root, 1.5f);
        Level065Table table = Add<Level065Table>("Table", root, -1.5f, -2, 1, 0.8f);
        table.targetEntity = Item<Entity>("Disk", root, 1.5f, -2);
        // Opened starts inactive and becomes the Card's parent, so the Card is reachable only at
        // the path Opened/Card once the table has opened.
        table.openedTable = Obj("Opened", root, -1.5f, -2);
        table.openedTable.SetActive(false);
        Level065Monitor monitor = Add<Level065Monitor>("Monitor", root, -1, 1, 1, 0.8f);
        monitor.targetEntity = Item<Entity>("Card", table.openedTable, 0, 0.2f);
        monitor.monitorLight = Art("Light", root, -1, 1);
        monitor.lightDot = Art("Dot", root, -1.4f, 1, 0.1f, 0.1f);
        monitor.keySymbol = Art("KeySymbol", root, -1, 1, 0.3f, 0.3f);
        monitor.printSymbol = Art("PrintSymbol", root, -1, 1, 0.3f, 0.3f);
        monitor.printerLightDot = Art("PrinterDot", root, 1.4f, 1, 0.1f, 0.1f);
        Level065Printer printer = Add<Level065Printer>("Printer", root, 1, 1, 1, 0.6f);
        monitor.printerCollider = printer.GetComponent<Collider2D>();
        // The monitor holds the printer's collider, which starts disabled.
        monitor.printerCollider.enabled = false;
        printer.openedPrinter = Obj("Printed", root, 1, 0.5f);
        printer.openedPrinter.SetActive(false);
        // The Key is a child of the inactive Printed object, so Use can reach it only through
        // Printed/Key after the printer opens.
        Add<Level002Door>("Exit", root, 0, -0.5f, 1, 1.5f).targetEntity = Item<Entity>("Key", printer.openedPrinter, 0, 0);
        Load(65);
        // Dragging the cover 2 units left (1.5 to -0.5) uncovers the Disk.
        DragBy("Books", -2, 0);
        Use("Disk", "Table");
        Use("Opened/Card", "Monitor");
        Tap("Printer");
        // The test expects an early tap on the printer to leave Printed inactive; only the tap
        // after the 5.5 second wait is expected to open it.
        Assert.False(Find("Printed").activeSelf);
        Wait(5.5f);
        Tap("Printer");
        Use("Printed/Key", "Exit");
        AssertOpened();
    }

    [Fact]
    public void Level066()
    {
        GameObject root = NewLevel(66);
        Level066Controller c = Obj("Controller", root, 0, 0).AddComponent<Level066Controller>();
        // All buttons share one three-sprite array; button i targets sprites[i + 1], so Button0
        // targets index 1 and Button1 targets index 2.
        Sprite[] sprites = { Sprite(), Sprite(), Sprite() };
        c.buttons = new Level066PictureButton[2];
        for (int i = 0; i < 2; i++)
        {
            c.buttons[i] = Add<Level066PictureButton>("Button" + i, root, i - 0.5f, 0);
            c.buttons[i].sprites = sprites;
            c.buttons[i].targetSprite = sprites[i + 1];
            c.buttons[i].controller = c;
        }
        Load(66);
        // The tap counts match those target indices: one tap for Button0 and two for Button1.
        Tap("Button0");
        Tap("Button1");
        Tap("Button1");
        AssertOpened();
    }

    [Fact]
    public void Level068()
    {
        GameObject root = NewLevel(68);
        Cover<Level068Books>("Books", root, -1.5f);
        Level068Box box = Add<Level068Box>("Box", root, 1.5f, -2, 1, 0.8f);
        box.targetEntity = Item<Entity>("Key", root, -1.5f, -2);
        Level068Controller c = Obj("Controller", root, 0, 0).AddComponent<Level068Controller>();
        // The parts are also the box's objectsToOpen and start inactive, so they can be tapped
        // only after the key opens the box.
        c.parts = new Level068PuzzlePart[3];
        box.objectsToOpen = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            c.parts[i] = Add<Level068PuzzlePart>("Part" + i, root, i - 1, -1, 0.5f, 0.5f);
            c.parts[i].controller = c;
            c.parts[i].destinationPosition = new Vector3(i * 0.5f - 0.5f, 1, 0);
            // Destinations are x -0.5, 0 and 0.5 at y 1, with rotations of 0, 90 and 180 degrees.
            c.parts[i].destinationRotation = new Vector3(0, 0, 90 * i);
            box.objectsToOpen[i] = c.parts[i].gameObject;
            box.objectsToOpen[i].SetActive(false);
        }
        Load(68);
        DragBy("Books", 2, 0);
        Use("Key", "Box");
        Tap("Part0");
        Tap("Part1");
        Wait(1);
        // With two of the three parts placed, the level must still be closed.
        AssertClosed();
        Tap("Part2", 1.2f);
        AssertOpened();
    }

    [Fact]
    public void Level070()
    {
        GameObject root = NewLevel(70);
        GameObject board = Obj("Puzzle", root, 0, 0);
        // The Board object is created with an AudioSource, which is then used as the beep sound,
        // and its 4 by 4 collider covers all the dots.
        Level070Minigame m = Obj("Board", board, 0, 0, typeof(AudioSource)).AddComponent<Level070Minigame>();
        m.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
        m.beepSound = m.GetComponent<AudioSource>();
        m.shadow = Art("Shadow", root, 0, 0, 4, 4);
        m.dynamicLine = Obj("Line", m.gameObject, 0, 0).transform;
        string[] names = { "A", "B", "C", "D" };
        // The dots are laid out as pairs: A (-1, 1), B (1, 1), C (0, 0), D (0, -1.5).
        float[] xy = { -1, 1, 1, 1, 0, 0, 0, -1.5f };
        m.dots = new Level070Dot[4];
        for (int i = 0; i < 4; i++) m.dots[i] = Add<Level070Dot>(names[i], m.gameObject, xy[2 * i], xy[2 * i + 1], 0.3f, 0.3f);
        // The links read as pairs of dot indexes: A-B, B-C, C-A and C-D.
        int[] edges = { 0, 1, 1, 2, 2, 0, 2, 3 };
        m.links = new Level070Minigame.Link[4];
        for (int i = 0; i < 4; i++)
        {
            m.links[i] = new Level070Minigame.Link { dotFrom = m.dots[edges[2 * i]], dotTo = m.dots[edges[2 * i + 1]] };
            m.links[i].link = Art("Link" + i, m.gameObject, 0, 0);
        }
        Load(70);
        // This stroke covers A-B, B-C and C-D but never C-A, so the level must stay closed.
        Stroke("Puzzle/Board/A", "Puzzle/Board/B", "Puzzle/Board/C", "Puzzle/Board/D");
        AssertClosed();
        // This stroke covers C-A, A-B, B-C and C-D, so each of the four links is drawn once.
        Stroke("Puzzle/Board/C", "Puzzle/Board/A", "Puzzle/Board/B", "Puzzle/Board/C", "Puzzle/Board/D");
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level071()
    {
        GameObject root = NewLevel(71);
        Level071Field f = Obj("Field", root, 0, 0).AddComponent<Level071Field>();
        f.shadowRenderer = Art("Shadow", root, 0, 0, 3, 3);
        f.blocks = new Level071Block[2];
        f.blocksColliders = new Collider2D[2];
        for (int i = 0; i < 2; i++)
        {
            // Gold drags horizontally and Block drags vertically; both are created at the field's
            // origin with size 2 and the cell ids given below.
            Level071Block b = f.blocks[i] = Add<Level071Block>(i == 0 ? "Gold" : "Block", f.gameObject, 0, 0, 0.5f, 0.5f);
            b.dragTarget = b.transform;
            b.dragDirection = i == 0 ? ExtraDragBehaviour.Direction.Horizontal : ExtraDragBehaviour.Direction.Vertical;
            b.size = 2;
            b.cellID = i == 0 ? 12 : 9;
            b.field = f;
            f.blocksColliders[i] = b.GetComponent<Collider2D>();
        }
        f.goldenBlock = f.blocks[0];
        Load(71);
        // The first attempt at the gold block must fail. After Block is dragged up 1.02, the same
        // 2.5 unit drag of Gold is expected to open the level.
        DragBy("Field/Gold", 2.5f, 0);
        AssertClosed();
        DragBy("Field/Block", 0, 1.02f);
        DragBy("Field/Gold", 2.5f, 0);
        Wait(2);
        AssertOpened();
    }

    [Fact]
    public void Level072()
    {
        GameObject root = NewLevel(72);
        Entity key = Item<Entity>("Key", root, 0, -2);
        Level072Key k = key.gameObject.AddComponent<Level072Key>();
        k.entity = key;
        k.dragBehaviour = Cover<DragBehaviour>("Cover", root, 0);
        k.dragBehaviour.horizontalLimits = new Vector2(-1.5f, 1.5f);
        Level072Chest chest = Add<Level072Chest>("Chest", root, 1.5f, -0.5f, 1, 0.8f);
        chest.targetEntity = key;
        chest.collider2d = chest.GetComponent<Collider2D>();
        chest.openedChest = Obj("Opened", root, 1.5f, -0.5f);
        chest.openedChest.SetActive(false);
        // The puzzle starts inactive, 6 units up, and holds two circles even though three parts
        // are made.
        Level072Controller c = Obj("Puzzle", root, 0, 6).AddComponent<Level072Controller>();
        c.gameObject.SetActive(false);
        c.circles = new Level072Circle[2];
        for (int i = 0; i < 3; i++)
        {
            Level072Part part = Add<Level072Part>("Part" + i, chest.openedChest, i * 0.3f - 0.3f, 0, 0.25f, 0.25f);
            part.collider2d = part.GetComponent<Collider2D>();
            part.renderer2d = part.GetComponent<SpriteRenderer>();
            part.targetPosition = new Vector3(-1.5f + i * 0.3f, 2, 0);
            part.controller = c;
            // The break comes after the third part is created but before a circle is, so
            // circles[2] is never written and the two-element array is not overrun.
            if (i == 2) break;
            c.circles[i] = Add<Level072Circle>("Circle" + i, c.gameObject, 2 * i - 1, 0, 1.2f, 1.2f);
            c.circles[i].controller = c;
            // The circles start at 90 and 200 degrees.
            c.circles[i].transform.localRotation = Quaternion.Euler(0, 0, 90 + 110 * i);
        }
        Load(72);
        DragBy("Cover", 1.5f, 0);
        Use("Key", "Chest");
        for (int i = 0; i < 3; i++) Tap("Opened/Part" + i);
        Wait(1);
        // Assuming Turn adds its degrees, -85 takes Circle0 from 90 to 5 degrees and +165 takes
        // Circle1 from 200 to 365, which is 5 modulo 360. Both end at the same angle.
        Turn("Puzzle/Circle0", -85);
        AssertClosed();
        Turn("Puzzle/Circle1", 165);
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level073()
    {
        GameObject root = NewLevel(73);
        Level073Minigame m = Obj("Board", root, 0, 0).AddComponent<Level073Minigame>();
        m.activeSprite = Sprite();
        m.disabledSprite = Sprite();
        m.cells = new Level073Cell[3];
        for (int i = 0; i < 3; i++)
        {
            m.cells[i] = Add<Level073Cell>("Cell" + i, m.gameObject, i - 1, 0, 0.9f, 0.9f);
            m.cells[i].controller = m;
            // Only the outer cells are required; Cell1 is not.
            m.cells[i].required = i != 1;
        }
        Load(73);
        Tap("Board/Cell0");
        Tap("Board/Cell1");
        Tap("Board/Cell2");
        AssertClosed();
        // A second tap on Cell1, the one cell that is not required, turns the closed board after
        // three taps into an opened one.
        Tap("Board/Cell1");
        AssertOpened();
    }

    [Fact]
    public void Level074()
    {
        GameObject root = NewLevel(74);
        Level074Controller c = Obj("Rings", root, 0, 0).AddComponent<Level074Controller>();
        c.circles = new Level074Controller.Circle[3];
        for (int i = 0; i < 3; i++)
        {
            Add<Button>("Turn" + i, root, i - 1, -2, 0.8f, 0.5f);
            // The array elements are written in place without new, which requires Circle to be a
            // value type; with a class, circles[i] would be null here.
            c.circles[i].positions = new Level074Position[3];
            for (int j = 0; j < 3; j++)
            {
                Level074Position p = c.circles[i].positions[j] = Obj("Slot" + i + j, c.gameObject, i - 1, j * 0.5f).AddComponent<Level074Position>();
                // Each ring's current type equals its required type (RED in slot 0, GREEN in slots
                // 1 and 2), so the turns below start from a matching layout.
                p.currentType = p.requiredType = j == 0 ? Level074Controller.Type.RED : Level074Controller.Type.GREEN;
                p.figure = Art("Figure", p.gameObject, 0, 0, 0.4f, 0.4f).transform;
            }
        }
        Load(74);
        Level074Controller rings = Get<Level074Controller>("Rings");
        for (int i = 0; i < 3; i++)
        {
            // The buttons' inspector call passes the ring id: added to the loaded copy's buttons.
            int id = i;
            Get<Button>("Turn" + i).onClick.AddListener(() => rings.RotateCircle(id));
        }
        Tap("Turn0", 0.5f);
        Tap("Turn2", 0.5f);
        AssertClosed();
        // Turn0 once and Turn2 once must leave the level closed; a second Turn2 is expected to
        // open it.
        Tap("Turn2", 0.5f);
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level075()
    {
        GameObject root = NewLevel(75);
        Level075Controller c = Obj("Board", root, 0, 0).AddComponent<Level075Controller>();
        c.shadow = Art("Shadow", root, 0, 0, 3, 3);
        c.circles = new Level075Controller.Circle[9];
        for (int i = 0; i < 9; i++)
        {
            // Circles 1 and 5 get two cells each and the other seven get one, for 11 cells in
            // total.
            int n = i == 1 || i == 5 ? 2 : 1;
            c.circles[i] = new Level075Controller.Circle { cells = new Level075Cell[n] };
            for (int j = 0; j < n; j++)
            {
                Level075Cell cell = c.circles[i].cells[j] = Obj("Cell" + i + j, c.gameObject, i * 0.4f - 1.6f, j * 0.5f).AddComponent<Level075Cell>();
                // Each cell's current digit equals its required digit (j).
                cell.digitValue = cell.requiredValue = j;
                cell.digit = Art("Digit", cell.gameObject, 0, 0, 0.3f, 0.3f).transform;
            }
            // The buttons sit at x = i * 0.4 - 1.6, spanning -1.6 to 1.6 below the cells.
            Level075Button b = Add<Level075Button>("Button" + i, c.gameObject, i * 0.4f - 1.6f, -1, 0.35f, 0.35f);
            b.circleId = i;
            b.controller = c;
        }
        Load(75);
        // Button1 alone keeps the level closed; Button5 afterwards, with a 2 second wait, is
        // expected to open it.
        Tap("Board/Button1", 0.5f);
        AssertClosed();
        Tap("Board/Button5", 2);
        AssertOpened();
    }

    [Fact]
    public void Level076()
    {
        GameObject root = NewLevel(76);
        Level076Field f = Obj("Field", root, 0, 0, typeof(BoxCollider2D)).AddComponent<Level076Field>();
        f.GetComponent<BoxCollider2D>().size = new Vector2(3, 4);
        f.cells = new Level076Cell[35];
        for (int i = 0; i < 35; i++)
        {
            // The grid has 5 columns and 7 rows: column i % 5 gives x from -1.16 to 1.12, and row
            // i / 5 gives y starting at -1.6, with a 0.57 step.
            f.cells[i] = Obj("Cell" + i, f.gameObject, i % 5 * 0.57f - 1.16f, i / 5 * 0.57f - 1.6f).AddComponent<Level076Cell>();
            // Row 0 holds the red hole at column 2. Row 1 holds the green hole at column 1 and a
            // wall at column 2.
            f.cells[i].type = i == 2 ? Level076Cell.Type.HoleRed : i == 6 ? Level076Cell.Type.HoleGreen : i == 7 ? Level076Cell.Type.Wall : Level076Cell.Type.Normal;
        }
        // The red block starts in cell 0 (row 0, column 0) and the green block in cell 5 (row 1,
        // column 0).
        f.cellBlockRed = f.cells[0];
        f.cellBlockGreen = f.cells[5];
        f.cellBlockRed.block = Art("Red", f.cells[0].gameObject, 0, 0, 0.5f, 0.5f).transform;
        f.cellBlockGreen.block = Art("Green", f.cells[5].gameObject, 0, 0, 0.5f, 0.5f).transform;
        Load(76);
        // Both moves are the same 1 unit rightward drag on the field; only the second is expected
        // to open the level.
        DragBy("Field", 1, 0, 0.5f);
        AssertClosed();
        DragBy("Field", 1, 0, 1.2f);
        AssertOpened();
    }

    [Fact]
    public void Level077()
    {
        GameObject root = NewLevel(77);
        Level006Keyboard pad = Add<Level006Keyboard>("Pad", root, 1.5f, -3, 0.6f, 0.6f);
        LevelKeyboardController kc = pad.gameObject.AddComponent<LevelKeyboardController>();
        kc.validPassword = "3142";
        // The callback is given by method name plus the component to call it on, here the pad
        // itself.
        kc.onValidPasswordEntered = "OnLockOpened";
        kc.onValidPasswordEnteredComponent = pad;
        Level077Controller c = Obj("Puzzle", root, 5, 0).AddComponent<Level077Controller>();
        // The puzzle starts inactive and off to the right at x 5, and the pad's collider starts
        // disabled. The Frame button's click calls Show.
        c.gameObject.SetActive(false);
        c.keyboardCollider = pad.GetComponent<Collider2D>();
        c.keyboardCollider.enabled = false;
        c.frameCollider = Add<Button>("Frame", root, 0, 1, 1, 1).GetComponent<Collider2D>();
        c.frameCollider.GetComponent<Button>().onClick.AddListener(c.Show);
        c.partsDelta = new[] { Vector3.zero, Vector3.right };
        c.groups = new Level077Group[2];
        Level077Part[] parts = new Level077Part[2];
        for (int i = 0; i < 2; i++)
        {
            // Group0 starts at (-1, 0) and Group1 at (1, -1.5). Each group holds one part with id
            // 0 or 1.
            Level077Group g = c.groups[i] = Obj("Group" + i, c.gameObject, 2 * i - 1, -1.5f * i).AddComponent<Level077Group>();
            g.dragTarget = g.transform;
            g.dragDirection = ExtraDragBehaviour.Direction.Both;
            g.horizontalLimits = new Vector2(-2, 2);
            g.verticalLimits = new Vector2(-3, 2);
            g.controller = c;
            parts[i] = Add<Level077Part>("Part", g.gameObject, 0, 0, 0.8f, 0.8f);
            parts[i].id = i;
            parts[i].group = g;
            g.parts = new System.Collections.Generic.List<Level077Part> { parts[i] };
        }
        // Part1 links to Part0 on its right side, while Part0 has an empty link list.
        parts[1].links = new[] { new Level077Part.Link { position = ExtraDragBehaviour.Position.Right, part = parts[0] } };
        parts[0].links = new Level077Part.Link[0];
        Load(77);
        Tap("Frame", 1.2f);
        // Group1 moves from (1, -1.5) to (0.5, 0), level with Group0 and 1.5 units to its right.
        DragBy("Puzzle/Group1", -0.5f, 1.5f, 1.2f);
        Tap("Pad", 1.2f);
        // The typed digits equal validPassword.
        Type("3142");
        AssertOpened();
    }

    [Fact]
    public void Level078()
    {
        GameObject root = NewLevel(78);
        Level078Controller c = Obj("Controller", root, 0, 0).AddComponent<Level078Controller>();
        c.levelTransform = root.transform;
        c.password = new Level078Picture[3];
        for (int i = 0; i < 3; i++)
        {
            // The array is filled in reverse: password[0] is Picture2 and password[2] is Picture0.
            // The taps in order Picture2, Picture1, Picture0 therefore follow the array order.
            c.password[2 - i] = Add<Level078Picture>("Picture" + i, root, i - 1, 1);
            c.password[2 - i].controller = c;
        }
        Load(78);
        // A lone tap on Picture0 must keep the level closed, and the correct sequence after it is
        // still expected to open it.
        Tap("Picture0", 0.6f);
        AssertClosed();
        foreach (string p in new[] { "Picture2", "Picture1", "Picture0" }) Tap(p, 0.6f);
        AssertOpened();
    }

    [Fact]
    public void Level079()
    {
        GameObject root = NewLevel(79);
        Level079Controller c = Obj("Puzzle", root, 5, 0).AddComponent<Level079Controller>();
        c.gameObject.SetActive(false);
        c._collider2d = Add<Button>("Frame", root, 0, 1, 1, 1).GetComponent<Collider2D>();
        c._collider2d.GetComponent<Button>().onClick.AddListener(c.Show);
        c.cellsHandlerTransform = Obj("Cells", c.gameObject, 0, 0).transform;
        Level079Cell[] cells = new Level079Cell[3];
        for (int i = 0; i < 3; i++)
        {
            // Cell0 sits at (0, 0), Cell1 to its right at (0.8, 0) and Cell2 above it at (0, 0.8).
            // The links below match this layout in both directions.
            cells[i] = Add<Level079Cell>("Cell" + i, c.cellsHandlerTransform.gameObject, i == 1 ? 0.8f : 0, i == 2 ? 0.8f : 0, 0.7f, 0.7f);
            cells[i].controller = c;
        }
        cells[0].links = new[] { Link(Level079Cell.Direction.Right, cells[1]), Link(Level079Cell.Direction.Top, cells[2]) };
        cells[1].links = new[] { Link(Level079Cell.Direction.Left, cells[0]) };
        cells[2].links = new[] { Link(Level079Cell.Direction.Bottom, cells[0]) };
        c.navigation = Obj("Navigation", c.gameObject, 0, 0).AddComponent<Level079Navigation>();
        c.navigationTransform = c.navigation.transform;
        c.navigation.gameObject.SetActive(false);
        c.navigation.arrows = new Level079Navigation.Arrow[4];
        // Index i pairs calls[i] with (Direction)i, so the enum must order Left, Top, Right,
        // Bottom as 0 to 3 for each arrow's listener to agree with its direction and name.
        UnityAction[] calls = { c.ActivateLeft, c.ActivateTop, c.ActivateRight, c.ActivateBottom };
        for (int i = 0; i < 4; i++)
        {
            // C# remainders keep the sign of the dividend, so (i - 1) % 2 and (2 - i) % 2 give
            // Left (-0.5, 0), Top (0, 0.5), Right (0.5, 0) and Bottom (0, -0.5).
            Button b = Add<Button>("Arrow" + (Level079Cell.Direction)i, c.navigation.gameObject, (i - 1) % 2 * 0.5f, (2 - i) % 2 * 0.5f, 0.3f, 0.3f);
            b.transform.localPosition += Vector3.back;
            b.onClick.AddListener(calls[i]);
            c.navigation.arrows[i] = new Level079Navigation.Arrow { direction = (Level079Cell.Direction)i, arrow = b.gameObject };
        }
        Load(79);
        Tap("Frame", 2.2f);
        Tap("Puzzle/Cells/Cell0");
        // Moving right from Cell0 must leave the level closed. The test then selects Cell1 and
        // goes left and top before asserting it opened.
        Arrow("ArrowRight", 0.8f);
        AssertClosed();
        Tap("Puzzle/Cells/Cell1");
        Arrow("ArrowLeft");
        Arrow("ArrowTop", 2);
        AssertOpened();
    }

    [Fact]
    public void Level080()
    {
        GameObject root = NewLevel(80);
        Level080Controller c = Obj("Altar", root, 0, 0).AddComponent<Level080Controller>();
        // The altar has no color infos and two gems, each with an indicator above it.
        c.colors = new Level080Controller.ColorInfo[0];
        c.gems = new[] { Art("Gem0", root, -0.3f, 1.5f, 0.3f, 0.3f), Art("Gem1", root, 0.3f, 1.5f, 0.3f, 0.3f) };
        c.indicators = new[] { Art("Step0", root, -0.3f, 2, 0.2f, 0.2f), Art("Step1", root, 0.3f, 2, 0.2f, 0.2f) };
        c.puzzleSteps = new[]
        {
            new Level080Controller.StepData { gems = new[] { Gem(c, 0, Level080Controller.PuzzleColor.Red), Gem(c, 1, Level080Controller.PuzzleColor.Blue) }, requirements = new[] { 1, 0, 1 } },
            new Level080Controller.StepData { gems = new[] { Gem(c, 0, Level080Controller.PuzzleColor.Green) }, requirements = new[] { 0, 0, 0, 0, 1 } }
        };
        for (int i = 0; i < 3; i++)
        {
            Level080StoneButton stone = Add<Level080StoneButton>("Stone" + i, root, i - 1, -1, 0.8f, 0.8f);
            // Each stone's color is its index cast to PuzzleColor.
            stone.color = (Level080Controller.PuzzleColor)i;
            stone.controller = c;
            stone.downObject = Art("Down", stone.gameObject, 0, 0).gameObject;
            stone.downObject.SetActive(false);
        }
        Level080Chain chain = Add<Level080Chain>("Chain", root, 1.5f, 0.5f, 0.3f, 1.2f);
        chain.controller = c;
        chain.activeGameObject = Art("Pulled", chain.gameObject, 0, -0.2f, 0.3f, 1.2f).gameObject;
        c.chainCollider = chain.GetComponent<Collider2D>();
        Load(80);
        Tap("Stone0");
        // Pulling the chain after only Stone0 must leave the level closed.
        Tap("Chain", 1.2f);
        AssertClosed();
        foreach (string p in new[] { "Stone0", "Stone2", "Chain" }) Tap(p);
        // Green: yellow held while a second finger presses and releases blue.
        Host.Press(Host.ScreenPoint(Find("Stone1")));
        Host.Press(Host.ScreenPoint(Find("Stone2")), 1);
        Host.Release(1);
        Host.Release();
        Tap("Chain");
        AssertOpened();
    }

    [Fact]
    public void Level081()
    {
        GameObject root = NewLevel(81);
        Level081Toy toy = Add<Level081Toy>("Toy", root, 0, -1.5f, 2.4f, 1);
        toy.frames = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            toy.frames[i] = Art("Frame" + i, toy.gameObject, 0, 0).gameObject;
            // Only Frame0 is active at the start. The Key is a child of Frame2, so it can be used
            // only once Frame2 shows.
            toy.frames[i].SetActive(i == 0);
        }
        Add<Level002Door>("Exit", root, 0, 1, 1, 1.5f).targetEntity = Item<Entity>("Key", toy.frames[2], 0.5f, 0);
        Load(81);
        DragBy("Toy", 0.5f, 0);
        // A 0.5 unit drag must still show Frame0. A further 1.1, for 1.6 in total, is expected to
        // reach Frame2 and its Key.
        Assert.True(Find("Toy/Frame0").activeSelf);
        DragBy("Toy", 1.1f, 0, 0.5f);
        Use("Toy/Frame2/Key", "Exit");
        AssertOpened();
    }

    [Fact]
    public void Level082()
    {
        GameObject root = NewLevel(82);
        Level082Keyboard k = Add<Level082Keyboard>("Keyboard", root, 0, 0, 2, 1);
        k.dragTarget = k.transform;
        // The keyboard drags vertically within -0.6 to 0, so the -0.5 drag below stays inside that
        // range.
        k.verticalLimits = new Vector2(-0.6f, 0);
        k.onDragSound = "";
        Level082Controller c = Obj("Rings", root, 0, 1.5f).AddComponent<Level082Controller>();
        // The keyboard's only frame is the inactive Rings object.
        k.frames = new[] { c.gameObject };
        c.gameObject.SetActive(false);
        c.circles = new Level082Circle[2];
        for (int i = 0; i < 2; i++)
        {
            c.circles[i] = Add<Level082Circle>("Ring" + i, c.gameObject, i * 1.2f - 0.6f, 0, 0.8f, 0.8f);
            c.circles[i].controller = c;
            // The rings start at indexes 6 and 7.
            c.circles[i].currentIndex = 6 + i;
        }
        Load(82);
        DragBy("Keyboard", 0, -0.5f);
        Tap("Rings/Ring0", 0.4f);
        Tap("Rings/Ring1", 0.4f);
        AssertClosed();
        // Ring0 and Ring1 once each must leave the level closed; a second Ring0 tap, with a 1.6
        // second wait, is expected to open it.
        Tap("Rings/Ring0", 1.6f);
        AssertOpened();
    }

    [Fact]
    public void Level083()
    {
        GameObject root = NewLevel(83);
        Level083Controller c = Obj("Board", root, 5, 0).AddComponent<Level083Controller>();
        c.gameObject.SetActive(false);
        c.buttonCollider = Add<Button>("Frame", root, 0, 1, 1, 1).GetComponent<Collider2D>();
        c.buttonCollider.GetComponent<Button>().onClick.AddListener(c.Show);
        // The two direction arrays are shared by reference among the tiles that use them.
        Level083Cell.Direction[] lb = { Level083Cell.Direction.Left, Level083Cell.Direction.Bottom };
        Level083Cell.Direction[] tr = { Level083Cell.Direction.Top, Level083Cell.Direction.Right };
        c.cells = new Level083Cell[16];
        for (int i = 0; i < 16; i++)
        {
            // Tiles form a 4 by 4 grid with a 0.6 step; tile i sits at column i % 4 and row i / 4,
            // from -0.9 to 0.9 on each axis.
            c.cells[i] = Add<Level083Cell>("Tile" + i, c.gameObject, i % 4 * 0.6f - 0.9f, i / 4 * 0.6f - 0.9f, 0.55f, 0.55f);
            c.cells[i].controller = c;
            // Tile 0 is the only empty tile. Tiles 2, 5 and 8 open left and bottom, tiles 1 and 4
            // open top and right, and the rest open nowhere.
            c.cells[i].Empty = i == 0;
            c.cells[i].openedDirections = i == 8 || i == 5 || i == 2 ? lb : i == 4 || i == 1 ? tr : new Level083Cell.Direction[0];
        }
        Load(83);
        Tap("Frame", 1.2f);
        // The level must be closed before each of the three taps and open only after the last one.
        foreach (int k in new[] { 2, 1, 0 })
        {
            AssertClosed();
            // Each point is tile k's local position raised by 0.1 on y, with no board offset
            // added. For k = 2 that gives (0.3, -0.8).
            Host.Tap(Camera.main.WorldToScreenPoint(new Vector3(k % 4 * 0.6f - 0.9f, k / 4 * 0.6f + 0.1f, 0)));
            Wait(0.4f);
        }
        Wait(1);
        AssertOpened();
    }
}
