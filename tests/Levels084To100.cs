/*
 * Builds levels 84 to 100 in code and plays each through simulated taps, drags and typing,
 * checking that the lock stays closed after a wrong attempt and opens after the right one. Each
 * test creates a level root with NewLevel, adds the level's scripts and wires their references,
 * either by direct field assignment or through the fixture's Set. It then calls Load and drives
 * input by object path. Paths such as "Panel/C6" follow the names given at creation, so renaming
 * an object means renaming it in the matching Tap or Drag too. Some tests also count Success
 * sounds to show that a solved state is handled once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class Levels084To100 : Fixture
{
    // A prefab button whose click calls the action (Instantiate rebinds the listener to the copy).
    private static Collider2D Wire(GameObject root, float x, float y, UnityAction a, string name = "Button")
    {
        // The default name "Button" is why most tests tap "Button" after wiring a controller's
        // Show or Combine.
        Button b = Add<Button>(name, root, x, y, 0.4f, 0.4f);
        b.onClick.AddListener(a);
        // Controllers store this collider as their button collider; Level091 passes its transform
        // instead.
        return b.GetComponent<Collider2D>();
    }

    // A LevelKeyboardController on the lock that sends OnLockOpened for the password.
    private static void Keypad(Component lockScript, string password)
    {
        LevelKeyboardController lk = lockScript.gameObject.AddComponent<LevelKeyboardController>();
        lk.validPassword = password;
        // The handler is named by a string, so renaming OnLockOpened on the lock's script is not
        // caught at compile time.
        lk.onValidPasswordEntered = "OnLockOpened";
        lk.onValidPasswordEnteredComponent = lockScript;
    }

    // A drag around the object's centre, 40 px out, turning by the given degrees in steps of 15.
    [Fact]
    public void Level084()
    {
        GameObject root = NewLevel(84);
        // The panel spans 4 by 3 units at the origin, and the nodes below are its children, so
        // their paths start with "Panel/".
        Level084Controller c = Add<Level084Controller>("Panel", root, 0, 0, 4, 3);
        c.linePrefab = Add<Level084Line>("Line", root, 0, 3, 0.1f, 1);
        c.linePrefab.gameObject.SetActive(false);
        c.linesCacheGroup = root.transform;
        c.activeCircle = Obj("Active", root, 0, 2);
        c.activeCircle.SetActive(false);
        c.buttonCollider = Wire(root, 0, -2.5f, c.Show);
        var n = new List<Level084Node>();
        for (int i = 0; i < 3; i++)
        {
            // The nodes sit at x -1, 0 and 1 inside the panel.
            Level084Node node = Obj("N" + i, c.gameObject, i - 1, 0).AddComponent<Level084Node>();
            node.controller = c;
            // The cast gives N0 the raw type value 1, N2 the value 2 and the middle node N1 the
            // value 0.
            node.type = (Level084Node.Type)(i == 0 ? 1 : i == 2 ? 2 : 0);
            n.Add(node);
        }
        // The links make N1 the hub: N0 and N2 each reach only N1, while N1 lists both, so any
        // path from N0 to N2 runs through N1.
        n[0].links = new List<Level084Node.Link> { new Level084Node.Link { node = n[1] } };
        n[1].links = new List<Level084Node.Link> { new Level084Node.Link { node = n[2] }, new Level084Node.Link { node = n[0] } };
        n[2].links = new List<Level084Node.Link> { new Level084Node.Link { node = n[1] } };
        // The cube carries a TextMesh and a default value of 2, and its two links are the pairs
        // N0–N1 and N1–N2, the same edges the nodes expose.
        Level084Cube cube = Obj("Cube", root, 0, 1.8f, typeof(TextMesh)).AddComponent<Level084Cube>();
        cube.defaultValue = 2;
        cube.links = new List<Level084Cube.Link> { new Level084Cube.Link { nodeLeft = n[0], nodeRight = n[1] }, new Level084Cube.Link { nodeLeft = n[1], nodeRight = n[2] } };
        c.cubes = new List<Level084Cube> { cube };
        Load(84);
        Tap("Button");
        // A drag from N0 to N1 covers only one of the cube's two links, so the level must stay
        // closed.
        Drag("Panel/N0", "Panel/N1");
        AssertClosed();
        // Moving 2.3 units right from N0 at x -1 carries the pointer over N1 at 0 and past N2 at
        // 1, so one drag crosses both of the cube's links.
        DragBy("Panel/N0", 2.3f, 0, 2);
        AssertOpened();
    }

    [Fact]
    public void Level085()
    {
        GameObject root = NewLevel(85);
        Level085Controller c = Obj("Panel", root, 0, 0).AddComponent<Level085Controller>();
        var d = new List<Level085Cell.Direction> { Level085Cell.Direction.Top, Level085Cell.Direction.Bottom };
        var none = new List<Level085Cell.Direction>();
        // The 36 cells form a 6 by 6 grid with 0.6 spacing from -1.5. Cell i sits in column i % 6
        // and row i / 6, so C6 is directly above C0 (y -0.9 over -1.5).
        for (int i = 0; i < 36; i++)
        {
            Level085Cell cell = Add<Level085Cell>("C" + i, c.gameObject, i % 6 * 0.6f - 1.5f, i / 6 * 0.6f - 1.5f, 0.5f, 0.5f);
            cell.controller = c;
            // Only C0 and C6 (column 0 with i below 12) have a first configuration opened at Top
            // and Bottom. Every other cell is closed in both configurations, so only that pair can
            // link up.
            cell.configurations = new List<Level085Cell.Configuration> { new Level085Cell.Configuration { openedDirections = i % 6 == 0 && i < 12 ? d : none }, new Level085Cell.Configuration { openedDirections = none } };
            cell.configurationViews = new List<GameObject> { Obj("V0", cell.gameObject, 0, 0), Obj("V1", cell.gameObject, 0, 0) };
            // View V0 starts shown and V1 hidden, matching configuration 0; the test reads V1's
            // activeSelf to learn which configuration a cell is in.
            cell.configurationViews[1].SetActive(false);
        }
        // The energy cell is child 0 (C0) and the single lamp cell is child 6 (C6), the Top/Bottom
        // pair above. Looking them up by child index relies on the cells being the panel's only
        // children, in creation order.
        c.energyCell = c.transform.GetChild(0).GetComponent<Level085Cell>();
        c.lampCells = new[] { c.transform.GetChild(6).GetComponent<Level085Cell>() };
        c.lamps = new[] { Obj("Lamp", root, 0, 2) };
        c.lamps[0].SetActive(false);
        c.buttonCollider = Wire(root, 0, -2.5f, c.Show);
        Load(85);
        Tap("Button", 1);
        // Whatever state the cells are in after Show, these two conditional taps bring C6 to its
        // second configuration and C0 to its first, a known state in which the pair is broken.
        if (!Find("Panel/C6/V1").activeSelf) Tap("Panel/C6", 0.6f);
        if (Find("Panel/C0/V1").activeSelf) Tap("Panel/C0", 0.6f);
        AssertClosed();
        // One more tap turns C6 back to configuration 0, joining it to C0 so the lamp can light;
        // the one-second wait gives the opening time to run.
        Tap("Panel/C6", 0.6f);
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level086()
    {
        GameObject root = NewLevel(86);
        Level086KeyboardController k = Add<Level086KeyboardController>("Lock", root, 0, 0, 1, 1);
        Set(k, "_tip", Art("Tip", root, 0, 1).transform);
        Keypad(k, "2468");
        Load(86);
        Tap("Lock", 1);
        // A wrong code of the same length keeps the door closed.
        Type("1357");
        AssertClosed();
        Type("2468");
        Wait(2);
        AssertOpened();
    }

    [Fact]
    public void Level087()
    {
        GameObject root = NewLevel(87, true);
        Level087Controller c = Obj("Panel", root, 0, 0).AddComponent<Level087Controller>();
        Transform pot = Obj("Pot", c.gameObject, 0, 1).transform;
        var e = new Level087Element[3];
        for (int i = 0; i < 3; i++)
        {
            // C0 and C1 are the tappable ingredient cells at x -1 and 1; C2, the result cell at
            // (0, -1), is made with Obj instead.
            Level087Cell cell = i < 2 ? Add<Level087Cell>("C" + i, c.gameObject, i * 2 - 1, 0) : Obj("C2", c.gameObject, 0, -1).AddComponent<Level087Cell>();
            Set(cell, "_controller", c);
            // The ingredients E0 and E1 are Art images under the pot and are picked up at start.
            // The result, named Key, is built with Add so it can be tapped once it appears.
            e[i] = i < 2 ? Art("E" + i, pot.gameObject, 0, 0).gameObject.AddComponent<Level087Element>() : Add<Level087Element>("Key", pot.gameObject, 0, 0);
            Set(e[i], "_cell", cell);
            Set(e[i], "_pickupOnStart", i < 2);
        }
        // The combination is held as object so that each Set writes into the same instance before
        // it is cast into the array. A struct held in a typed local would be copied when passed
        // in.
        object boxed = new Level087Controller.Combination();
        Set(boxed, "elementAlpha", e[0]);
        Set(boxed, "elementBeta", e[1]);
        Set(boxed, "result", e[2]);
        // There is one combination: E0 with E1 makes the key.
        Set(c, "_combinations", new[] { (Level087Controller.Combination)boxed });
        Set(c, "_initialElementParent", pot);
        Set(c, "_cellSelections", new[] { Obj("S0", root, 0, 0).transform, Obj("S1", root, 0, 0).transform });
        Set(c, "_combineAnimator", c.gameObject.AddComponent<Animator>());
        Set(c, "_combineButtonCollider", Wire(root, 0, -2.5f, c.Combine));
        // The key's Entity is both the controller's _key and the door's targetEntity, so the item
        // produced by combining is the one the door accepts.
        Set(c, "_key", e[2].gameObject.AddComponent<Entity>());
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level087Door>().targetEntity = e[2].GetComponent<Entity>();
        Load(87);
        // Selecting only C0 and combining leaves the lock closed, because the combination needs
        // both ingredient cells.
        Tap("Panel/C0");
        Tap("Button");
        AssertClosed();
        Tap("Panel/C1");
        // With both cells chosen the combine runs, and 2.5 s pass before the key is looked for
        // under C2.
        Tap("Button", 2.5f);
        // The path shows the result moved under cell C2. Tapping it puts it in the inventory,
        // whose first cell is then selected and used on the door.
        Tap("Panel/C2/Key", 1.5f);
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell0"));
        Tap("Door");
        AssertOpened();
    }

    [Fact]
    public void Level088()
    {
        GameObject root = NewLevel(88);
        Level088Controller c = Obj("Panel", root, 0, 0).AddComponent<Level088Controller>();
        var b = new Level088Block[3];
        for (int i = 0; i < 3; i++)
        {
            // Blocks B0, B1 and B2 sit at x -1, 0 and 1; each has an element E whose local y shows
            // the block's position.
            b[i] = Add<Level088Block>("B" + i, c.gameObject, i - 1, 0, 0.8f, 0.8f);
            Set(b[i], "_controller", c);
            Set(b[i], "_element", Art("E", b[i].gameObject, 0, 0, 0.5f, 0.2f).transform);
        }
        Collider2D button = Wire(root, 0, -2.5f, c.Show);
        // Position index n puts the element at y 0.1 × n, from 0 to 0.3. The lock wants B0, B1 and
        // B2 at indices 1, 2 and 3.
        Set(c, "_blockPositions", new[] { 0, 0.1f, 0.2f, 0.3f });
        Set(c, "_validCombination", new[] { 1, 2, 3 });
        Set(c, "_blocks", b);
        Set(c, "_bodyTransform", Art("Body", c.gameObject, 0, 1.5f).transform);
        Set(c, "_coverTransform", Art("Cover", c.gameObject, 0, 1.5f).transform);
        Set(c, "_buttonRenderer", button.GetComponent<SpriteRenderer>());
        Set(c, "_buttonOn", Sprite());
        Set(c, "_buttonCollider", button);
        Load(88);
        Tap("Button", 1);
        // A second tap mid-move completes the first move at once.
        Tap("Panel/B1", 0.1f);
        // This press is B1's second tap, made 0.1 s after the first. The y of exactly 0.1 (index
        // 1, to three places) shows the earlier move is done before B1 heads for index 2.
        Host.Press(Host.ScreenPoint(Find("Panel/B1")));
        Assert.Equal(0.1f, Find("Panel/B1/E").transform.localPosition.y, 3);
        Host.Release();
        // Two taps step B2 from 0 to 2, leaving indices 0, 2, 2 against the wanted 1, 2, 3.
        foreach (int i in new[] { 2, 2 }) Tap("Panel/B" + i, 0.4f);
        AssertClosed();
        // B0's move solves the lock while B2's still runs: it opens once.
        Tap("Panel/B0", 0.1f);
        // B0 goes from 0 to 1 and B2 from 2 to 3, completing 1, 2, 3; the 3.5 s let the opening
        // finish.
        Tap("Panel/B2", 3.5f);
        AssertOpened();
        Assert.Equal(1, Played("Success"));
    }

    [Fact]
    public void Level089()
    {
        GameObject root = NewLevel(89);
        Level089Field f = Obj("Panel", root, 0, 0).AddComponent<Level089Field>();
        var cells = new Level089Cell[2];
        for (int i = 0; i < 2; i++)
        {
            cells[i] = Add<Level089Cell>("C" + i, f.gameObject, i - 0.5f, 0, 0.8f, 0.8f);
            Set(cells[i], "_field", f);
            // C0 must show icon index 1 and C1 index 2, out of the three icons.
            Set(cells[i], "_requiredIndex", i + 1);
        }
        Collider2D button = Wire(root, 0, -2.5f, f.Show);
        Set(f, "_icons", new[] { Sprite(), Sprite(), Sprite() });
        Set(f, "_cells", cells);
        Set(f, "_buttonCollider", button);
        Set(f, "_buttonRenderer", button.GetComponent<SpriteRenderer>());
        Load(89);
        Tap("Button", 1);
        // One tap each brings C0 to its required 1 but C1 only to 1 of its 2, so the field is
        // still unsolved.
        Tap("Panel/C0");
        Tap("Panel/C1");
        AssertClosed();
        // C1's second tap reaches 2, and the 2 s wait covers the opening.
        Tap("Panel/C1", 2);
        AssertOpened();
    }

    [Fact]
    public void Level090()
    {
        GameObject root = NewLevel(90);
        Level090Controller c = Obj("Panel", root, 0, 0).AddComponent<Level090Controller>();
        var m = new Level090Mechanism[2];
        for (int i = 0; i < 2; i++)
        {
            m[i] = Add<Level090Mechanism>("M" + i, c.gameObject, i - 0.5f, 0, 0.8f, 0.8f);
            Set(m[i], "_handle", Art("H", m[i].gameObject, 0, 0).transform);
            Set(m[i], "_ball", Art("B", m[i].gameObject, 0, 0).transform);
            // M0 needs index 1 and M1 needs index 3.
            Set(m[i], "_requiredIndex", i * 2 + 1);
            Set(m[i], "_controller", c);
        }
        Set(c, "_mechanisms", m);
        Load(90);
        // After M0 is tapped once and M1 twice, the indices are 1 and 2, one short on M1.
        foreach (int i in new[] { 0, 1, 1 }) Tap("Panel/M" + i, 0.6f);
        AssertClosed();
        Tap("Panel/M1", 0.6f);
        AssertOpened();
    }

    [Fact]
    public void Level091()
    {
        GameObject root = NewLevel(91);
        Level091Controller c = Obj("Room", root, 0, 0).AddComponent<Level091Controller>();
        GameObject paper = Art("Paper", root, 0, 5, 3, 2).gameObject;
        paper.SetActive(false);
        // An empty box array: this room uses only the paper and the field.
        Set(c, "_boxes", new GameObject[0]);
        Set(c, "_paperPopupTransform", paper.transform);
        // The paper's close button is a child of the paper named "Button", so it is tapped as
        // "Paper/Button"; the controller gets its transform, not its collider.
        Set(c, "_paperCloseButtonTransform", Wire(paper, 1.2f, 0.7f, c.HidePaper).transform);
        Wire(root, -1.5f, -2.5f, c.ShowPaper, "ShowPaper");
        Level091Field f = Obj("Field", root, 0, 0).AddComponent<Level091Field>();
        var e = new Level091Element[2];
        for (int i = 0; i < 2; i++)
        {
            e[i] = Add<Level091Element>("E" + i, f.gameObject, i - 0.5f, 0, 0.8f, 0.8f);
            Set(e[i], "_element", Art("El", e[i].gameObject, 0, 0).transform);
            // _requiredAngle indexes _angles: E0 must stop at 90 and E1 at 180, with each tap
            // advancing one step from 0.
            Set(e[i], "_angles", new[] { 0f, 90, 180, 270 });
            Set(e[i], "_requiredAngle", i + 1);
            Set(e[i], "_controller", f);
            Set(e[i], "_collider", e[i].GetComponent<Collider2D>());
        }
        Set(f, "_elements", e);
        Set(f, "_closeButtonCollider", Wire(f.gameObject, 1.5f, 1.5f, f.Hide));
        Set(f, "_buttonCollider", Wire(root, 1.5f, -2.5f, f.Show, "ShowField"));
        Set(f, "_controller", c);
        // The field starts inactive and appears only through the ShowField button.
        f.gameObject.SetActive(false);
        Load(91);
        Tap("ShowPaper", 0.6f);
        Tap("Paper/Button", 0.6f);
        // HidePaper must deactivate the popup root itself, not just its contents.
        Assert.False(Find("Paper").activeSelf);
        Tap("ShowField", 0.6f);
        // E1 at index 1 and E0 at 0 match neither requirement yet.
        Tap("Field/E1", 0.6f);
        AssertClosed();
        // E0's turn solves the field while E1's still runs: it completes once.
        Tap("Field/E0", 0.1f);
        // E1 reaches 2 while E0 has turned to 1, so both match.
        Tap("Field/E1", 0.6f);
        AssertOpened();
        Assert.Equal(1, Played("Success"));
    }

    [Fact]
    public void Level092()
    {
        GameObject root = NewLevel(92);
        Level092Controller c = Obj("Panel", root, 0, 0).AddComponent<Level092Controller>();
        Transform circle = Obj("Circle", root, 0, 1).transform;
        var arrows = new Transform[3];
        // The three arrows at x -1, 0 and 1 are children of the circle and turn with it.
        for (int i = 0; i < 3; i++) arrows[i] = Art("A" + i, circle.gameObject, i - 1, 0, 0.1f, 0.8f).transform;
        var b = new Level092Button[2];
        for (int i = 0; i < 2; i++)
        {
            b[i] = Add<Level092Button>(i == 0 ? "Spin" : "Switch", root, i * 2 - 1, -2, 0.6f, 0.6f);
            Set(b[i], "_controller", c);
            // Only the second button has _swith set, which makes it the Switch button; the first
            // spins.
            Set(b[i], "_swith", i == 1);
            Set(b[i], "_sprites", new[] { Sprite(), Sprite() });
            Set(b[i], "_renderer", b[i].GetComponent<SpriteRenderer>());
        }
        Set(c, "_circle", circle);
        Set(c, "_arrows", arrows);
        Set(c, "_buttonsColliders", new[] { b[0].GetComponent<Collider2D>(), b[1].GetComponent<Collider2D>() });
        Load(92);
        // Each round holds Spin for the given number of frames, releases, waits 2 s, then taps
        // Switch. The lock must still be closed before the last, 8-frame round, so opening takes
        // all three rounds.
        foreach (int frames in new[] { 52, 30, 8 })
        {
            if (frames == 8) AssertClosed();
            Host.Press(Host.ScreenPoint(Find("Spin")));
            Host.Frames(frames);
            Host.Release();
            Wait(2);
            Tap("Switch");
        }
        AssertOpened();
    }

    [Fact]
    public void Level093()
    {
        GameObject root = NewLevel(93);
        Level093Picture p = Add<Level093Picture>("Picture", root, -1, 1, 1, 1);
        Set(p, "_animator", p.gameObject.AddComponent<Animator>());
        // The picture's hint gives the password of a reused keypad.
        Level006Keyboard k = Add<Level006Keyboard>("Lock", root, 1, -1, 1, 1);
        Keypad(k, "3141");
        Load(93);
        Tap("Picture");
        Tap("Picture");
        // Two taps yield a single ShowHint trigger, so a repeat tap does not restart the hint.
        Assert.Equal(new[] { "ShowHint" }, Get<Animator>("Picture").Triggers);
        Tap("Lock", 1);
        // A code off by one digit keeps the lock closed.
        Type("3142");
        AssertClosed();
        Type("3141");
        AssertOpened();
    }

    [Fact]
    public void Level094()
    {
        GameObject root = NewLevel(94);
        Level094Controller c = Obj("Panel", root, 0, 0).AddComponent<Level094Controller>();
        GameObject grid = Obj("Grid", c.gameObject, 0, 0);
        Obj("P0", grid, -1, -1.5f);
        Obj("P1", grid, 1, 0);
        // The mirror starts on grid point P0 at (-1, -1.5), and drags take hold of its 0.28-radius
        // collider.
        GameObject m = Obj("Mirror", c.gameObject, -1, -1.5f, typeof(CircleCollider2D));
        m.GetComponent<CircleCollider2D>().radius = 0.28f;
        Set(m.AddComponent<Level094Mirror>(), "_grid", grid.AddComponent<Level094Grid>());
        Set(m.GetComponent<Level094Mirror>(), "_controller", c);
        var s = new Level094Source[3];
        for (int i = 0; i < 3; i++)
        {
            s[i] = Obj("S" + i, i == 0 ? c.gameObject : m, i == 0 ? -2 : 0, 0).AddComponent<Level094Source>();
            // S0 points right (1, 0) from x -2 on the panel's y 0. S1 and S2 are children of the
            // mirror pointing up (0, 1) and down (0, -1), from 3 - 2i with i equal to 1 and 2.
            Set(s[i], "_direction", new Vector2(i == 0 ? 1 : 0, i == 0 ? 0 : 3 - i * 2));
            Set(s[i], "_source", i == 0 ? s[i].transform : m.transform);
            Set(s[i], "_laser", Art("Laser", s[i].gameObject, 0, 0, 0.16f, 1));
            Set(s[i], "_controller", c);
        }
        // The receiver on the mirror is linked to S1 and S2, its own up and down beams.
        Set(m.AddComponent<Level094Receiver>(), "_linkedSource", new[] { s[1], s[2] });
        // The targets are at (1, 2) and (1, -2), both on x 1, where P1 lies.
        Obj("ReceiverUp", c.gameObject, 1, 2, typeof(BoxCollider2D));
        Obj("ReceiverDown", c.gameObject, 1, -2, typeof(BoxCollider2D));
        Set(c, "_sources", s);
        Set(c, "_initialSource", s[0]);
        Load(94);
        // Dragging by (2, 1.5) moves the mirror from P0 to P1 at (1, 0). That puts it level with
        // S0's beam along y 0 and directly between the two receivers, which S1 and S2 point at.
        DragBy("Panel/Mirror", 2, 1.5f, 0.5f);
        // Pressing the mirror again during the delayed exit runs no second exit.
        Tap("Panel/Mirror", 1.5f);
        AssertOpened();
        Assert.Equal(1, Played("Success"));
    }

    [Fact]
    public void Level095()
    {
        GameObject root = NewLevel(95);
        Level095Minigame g = Obj("Panel", root, 0, 0).AddComponent<Level095Minigame>();
        var cells = new List<Level095Cell>();
        for (int i = 0; i < 6; i++)
        {
            // An empty grid position: a null slot before the swiped cells.
            if (i == 3) { cells.Add(null); continue; }
            // With 3 columns, cell i sits at x -0.8, 0 or 0.8 (from i % 3) and y 0 or 0.8 (from i
            // / 3); index 3, at row 1, column 0, stays empty.
            Level095Cell cell = Add<Level095Cell>("C" + i, g.gameObject, i % 3 * 0.8f - 0.8f, i / 3 * 0.8f, 0.8f, 0.8f);
            Set(cell.gameObject.AddComponent<Level095SwipeHandler>(), "_direction", Level095Minigame.QuattuorDirection.Any);
            cells.Add(cell);
            // Only the bottom row, C0 to C2, holds elements; C4 and C5 start empty.
            if (i > 2) continue;
            Level095Element e = Art("E", cell.gameObject, 0, 0, 0.6f, 0.6f).gameObject.AddComponent<Level095Element>();
            Set(e, "_type", (Level095Element.Type)i);
            // C0's element has a 1 at index 1, C2's at index 3, and C1's at both. So in the bottom
            // row each neighbouring pair shares a 1 across indices 1 and 3.
            Set(e, "_ports", new byte[] { 0, (byte)(i < 2 ? 1 : 0), 0, (byte)(i > 0 ? 1 : 0) });
            // C0 and C2 are locked against moving; only C1's element is free.
            Set(e, "_lockTransition", i != 1);
            Set(cell, "_element", e);
        }
        // 2 rows by 3 columns matches the six slots in _cells, null included.
        Set(g, "_rows", 2);
        Set(g, "_columns", 3);
        Set(g, "_cells", cells);
        // One shuffle step moves the element with id 1 Top, which is why the test expects it in
        // C4, above C1, once the level loads.
        Set(g, "_shuffleSequence", new[] { new Level095Minigame.ShuffleData { id = 1, direction = Level095Minigame.QuattuorDirection.Top } });
        Set(g, "_shadow", Art("Shadow", root, 0, 0, 4, 4));
        Load(95);
        // This swipes the element right from C4 to C5.
        DragBy("Panel/C4", 0.5f, 0, 0.5f);
        // The result is unused; the lookup stands as the check that the element is now under C5.
        Find("Panel/C5/E");
        AssertClosed();
        // The element goes back to C4, then down into C1 to rebuild the bottom row.
        DragBy("Panel/C5", -0.5f, 0, 0.5f);
        DragBy("Panel/C4", 0, -0.5f, 1.5f);
        AssertOpened();
    }

    [Fact]
    public void Level096()
    {
        GameObject root = NewLevel(96);
        Level096Minigame g = Obj("Panel", root, 0, 0).AddComponent<Level096Minigame>();
        var e = new List<Level096Element>();
        for (int i = 0; i < 2; i++)
        {
            e.Add(Add<Level096Element>("E" + i, g.gameObject, i - 0.5f, 0, 0.8f, 0.8f));
            // E0 needs rotation 0 and starts at 3; E1 needs 2 and starts at 1.
            Set(e[i], "_requiredRotation", i * 2);
            Set(e[i], "_initilRotation", 3 - i * 2);
            Set(e[i], "_controller", g);
        }
        Set(g, "_elements", e);
        Load(96);
        // One tap turns E0 round to 0, but E1 still stands at 1.
        Tap("Panel/E0", 0.5f);
        AssertClosed();
        Tap("Panel/E1", 2);
        AssertOpened();
    }

    [Fact]
    public void Level097()
    {
        GameObject root = NewLevel(97);
        Level097Controller c = Obj("Panel", root, 0, 0).AddComponent<Level097Controller>();
        var lens = new List<Level097Lens>();
        for (int i = 0; i < 2; i++)
        {
            lens.Add(Add<Level097Lens>("L" + i, c.gameObject, i * 2 - 1, 0));
            Set(lens[i], "_controller", c);
        }
        Level097Button b = Add<Level097Button>("Button", c.gameObject, 0, -2, 0.5f, 0.5f);
        Set(b, "_renderer", b.GetComponent<SpriteRenderer>());
        Set(b, "_sprites", new[] { Sprite(), Sprite() });
        Set(b, "_controller", c);
        Set(c, "_lens", lens);
        Set(c, "_button", b);
        Load(97);
        // Turning L0 alone and pressing the button leaves the lock closed.
        Turn("Panel/L0", 30);
        Tap("Panel/Button");
        AssertClosed();
        Turn("Panel/L1", 240);
        Tap("Panel/Button", 1.5f);
        AssertOpened();
    }

    [Fact]
    public void Level098()
    {
        GameObject root = NewLevel(98);
        // The panel is set 10 units to the right; all children below use local positions within
        // it.
        Level098Controller c = Obj("Panel", root, 10, 0).AddComponent<Level098Controller>();
        Obj("Board", c.gameObject, 0, 0, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(4.4f, 4);
        // Three markers: APoint at (-1.5, 0), BPoint at (1.5, 0) and YellowPoint at (1.5, 1.5).
        foreach (string n in new[] { "APoint", "BPoint", "YellowPoint" }) Obj(n, c.gameObject, n == "APoint" ? -1.5f : 1.5f, n[0] == 'Y' ? 1.5f : 0, typeof(BoxCollider2D));
        // No script moves the tracked point after the pointer: it rides on the pointer itself.
        Level098Pointer p = Add<Level098Pointer>("Pointer", c.gameObject, -1.5f, 0, 0.3f, 0.3f);
        // At z -1 the pointer is in front of the board, and its trigger collider starts on APoint.
        p.transform.localPosition = new Vector3(-1.5f, 0, -1);
        p.GetComponent<Collider2D>().isTrigger = true;
        Set(p.gameObject.AddComponent<Level098Point>(), "_controller", c);
        Set(p, "_point", p.transform);
        Set(c, "_pointTransform", p.transform);
        Set(c, "_pointerTransform", p.transform);
        Set(c, "_pointer", p);
        Wire(root, 0, -2.5f, c.Show);
        Load(98);
        Tap("Button", 1.2f);
        // Right 3 reaches BPoint, then up 1.5 reaches YellowPoint; that route is not the solution.
        DragBy("Panel/Pointer", 3, 0);
        DragBy("Panel/Pointer", 0, 1.5f);
        AssertClosed();
        // The last pair of drags goes right 3 and back left 3, and the final one waits 2 s for the
        // opening.
        DragBy("Panel/Pointer", 3, 0);
        DragBy("Panel/Pointer", -3, 0, 2);
        AssertOpened();
    }

    [Fact]
    public void Level099()
    {
        GameObject root = NewLevel(99);
        Level099Minigame g = Obj("Panel", root, 0, 0).AddComponent<Level099Minigame>();
        var e = new List<Level099Element>();
        for (int i = 0; i < 2; i++)
        {
            e.Add(Add<Level099Element>("E" + i, g.gameObject, i - 0.5f, 0, 0.8f, 0.8f));
            // E0 has 2 degrees of freedom, needs rotation 0 and starts at 1; E1 has 4, needs 3 and
            // starts at 0.
            Set(e[i], "_degreesOfFreedom", i * 2 + 2);
            Set(e[i], "_requiredRotation", i * 3);
            Set(e[i], "_initilRotation", 1 - i);
            Set(e[i], "_controller", g);
        }
        Set(g, "_elements", e);
        Load(99);
        // Two taps bring E1 from 0 to 2, short of 3, while E0 stays on 1.
        foreach (int i in new[] { 1, 1 }) Tap("Panel/E" + i, 0.5f);
        AssertClosed();
        // Both last turns overlap and end valid: the success path runs once.
        Tap("Panel/E0", 0.1f);
        // E1's third tap reaches 3 as E0 turns from 1 round to 0 across its two positions.
        Tap("Panel/E1", 2);
        AssertOpened();
        Assert.Equal(1, Played("Success"));
    }

    [Fact]
    public void Level100()
    {
        GameObject root = NewLevel(100);
        Level100Controller c = Obj("Panel", root, 0, 0).AddComponent<Level100Controller>();
        c.rotatingPart = Add<Level100Center>("Center", c.gameObject, 0, 0, 1.2f, 1.2f);
        c.rotatingPart.controller = c;
        Transform p0 = Obj("P0", c.gameObject, -1.5f, 0).transform, p2 = Obj("P2", c.gameObject, 1.5f, 0).transform;
        // PC rides on the rotating centre at z -1, in front of it, so a ball resting on PC becomes
        // a child of Center, as the path "Panel/Center/Ball" shows.
        Transform pc = Obj("PC", c.rotatingPart.gameObject, 0, 0).transform;
        pc.localPosition = new Vector3(0, 0, -1);
        // There are two links: P0 to PC is fixed, and PC to P2 is dynamic and opens only once the
        // centre's rotation is 1.
        c.links = new[] { new Level100Controller.Link { pointLeft = p0, pointRight = pc }, new Level100Controller.Link { pointLeft = pc, pointRight = p2, dynamic = true, requiredRotation = 1 } };
        Level100Ball ball = Add<Level100Ball>("Ball", c.gameObject, 0, 0, 0.4f, 0.4f);
        ball.controller = c;
        c.ball = ball.transform;
        c.initialBallPoint = p0;
        c.requiredBallPoint = p2;
        c.buttonCollider = Wire(root, 0, -2.5f, c.Show);
        Load(100);
        Tap("Button", 1);
        // From P0 at x -1.5, the ball moves onto PC at the centre.
        DragBy("Panel/Ball", 1, 0, 1);
        // The centre still has rotation 0, so the move toward P2 fails.
        DragBy("Panel/Center/Ball", 1, 0, 0.5f);
        AssertClosed();
        // A tap 40 px up and right of the centre's screen point, still within the centre, is how
        // the test brings the rotation to 1.
        Host.Tap(Host.ScreenPoint(Find("Panel/Center")) + new Vector2(40, 40));
        // With the dynamic link now open, the ball reaches P2, the required point, and 3 s cover
        // the opening.
        DragBy("Panel/Center/Ball", 1, 0, 3);
        AssertOpened();
    }
}
