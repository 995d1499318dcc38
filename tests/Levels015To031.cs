/*
 * Plays levels 15 to 31 end to end in the same way: build the level's objects under NewLevel's
 * root, wire their fields, call Load, then tap, drag, turn or tilt until AssertOpened. A wrong
 * move checked with AssertClosed usually comes first. Two local helpers shorten the input: TapCell
 * selects an inventory cell and waits, and TapRounds taps a numbered set of objects a given number
 * of times each, spread over rounds. Items picked up land in inventory cells in tap order, which
 * is why each test's TapCell indices follow the order in which it picked items up.
 */
using UnityEngine;
using Xunit;

public class Levels015To031 : Fixture
{
    private static void TapCell(int i, float wait = 0.2f)
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell" + i));
        // Waits 0.2 s unless told otherwise, so the selection is in place before the next tap.
        Wait(wait);
    }

    // Presses on the object's right and turns the pointer around its centre counter-clockwise.
    // Taps Prefix0..PrefixN, counts[i] times each, one round of taps at a time.
    private void TapRounds(string prefix, int[] counts, float wait)
    {
        // Each object gets at most three taps. For counts {3, 2, 1}, round 1 taps objects 0, 1 and
        // 2, round 2 taps 0 and 1, and round 3 taps only 0. Each round is followed by the wait.
        for (int r = 1; r <= 3; r++)
        {
            for (int i = 0; i < counts.Length; i++)
            {
                if (counts[i] >= r) Tap(prefix + i);
            }
            Wait(wait);
        }
    }

    [Fact]
    public void Level015()
    {
        GameObject root = NewLevel(15);
        // The piano is a child of Floor at (1, -2.5), 1.29 units below it.
        Transform piano = Art("Piano", Obj("Floor", root, 1, -2.5f), 0, -1.29f, 1.5f, 1).transform;
        Level015Valve valve = Add<Level015Valve>("Valve", root, -1.2f, -1.5f);
        valve.piano = piano;
        valve.shadow = Obj("Shadow", root, -1.2f, -1.6f).transform;
        valve.pianoShadow = Art("PianoShadow", root, 1, -3);
        Level015Door door = Add<Level015Door>("Exit", root, 1, 0.5f, 1, 2);
        door.piano = piano;
        // The door is given the valve's collider as well as the piano.
        door.valveCollider = valve.GetComponent<BoxCollider2D>();
        Load(15);
        Tap("Exit");
        AssertClosed();
        // Turns the valve by 1800, five full turns if the amount is in degrees, before the exit is
        // tried again.
        Turn("Valve", 1800);
        Tap("Exit");
        AssertOpened();
    }

    [Fact]
    public void Level016()
    {
        GameObject root = NewLevel(16);
        Entity gun = Add<Entity>("Gun", root, -1.5f, -2);
        // The gun's collider starts disabled; the box is given that collider as its target, and
        // the gun is tapped only after the box has moved.
        gun.GetComponent<BoxCollider2D>().enabled = false;
        GameObject box = Art("Box", root, -1.5f, -2).gameObject;
        // The box sits at z -1 and uses a polygon collider; its target position keeps z -1 and
        // moves x from -1.5 to 0.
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
        // With the gun selected, the exit is tapped twice before the test expects it to open.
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
        // Both doors share x and y. A, with the knob, is at z 0.5 and B at z 1, and each door
        // links to the other.
        a.transform.localPosition = new Vector3(-0.023f, 0.284f, 0.5f);
        b.transform.localPosition = new Vector3(-0.023f, 0.284f, 1);
        a.linkedDoor = b;
        b.linkedDoor = a;
        a.levelController = b.levelController = lc;
        Load(17);
        Vector3[] swipes = { Vector3.left, Vector3.right, Vector3.up, Vector3.left, Vector3.down, Vector3.right };
        for (int i = 0; i < swipes.Length; i++)
        {
            // Six swipes of 1.5 units alternate between A and B: left, right, up, left, down,
            // right. After the first, the level must still be closed.
            DragBy(i % 2 == 0 ? "A" : "B", swipes[i].x * 1.5f, swipes[i].y * 1.5f, 0.7f);
            if (i == 0) AssertClosed();
        }
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level019()
    {
        GameObject root = NewLevel(19);
        Level019Controller lc = Obj("Lock", root, 0, 0, typeof(Level019Controller)).GetComponent<Level019Controller>();
        lc.controller = root.GetComponent<LevelController>();
        lc.sections = new Level019Section[3];
        for (int i = 0; i < 3; i++)
        {
            lc.sections[i] = Add<Level019Section>("S" + i, lc.gameObject, -1.2f + 1.2f * i, 0);
            // Sections get rotation indices 1, 2 and 3, and the taps below are 3, 2 and 1, so each
            // section's taps plus its index come to 4.
            lc.sections[i].rotationIndex = i + 1;
            lc.sections[i].controller = lc;
        }
        Load(19);
        TapRounds("Lock/S", new[] { 3, 2, 1 }, 0.5f);
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level020()
    {
        GameObject root = NewLevel(20);
        GameObject grid = Obj("Grid", root, 0, 0, typeof(Level020Controller));
        Sprite[] balls = { Sprite(), Sprite(), Sprite(), Sprite(), Sprite() };
        // A 5-by-5 grid of cells 0.8 units apart, row by row from the top left. Each cell gets a
        // ball image and a hidden Ok child.
        for (int i = 0; i < 25; i++)
        {
            Level020Cell cell = Add<Level020Cell>("C" + i, grid, -1.6f + 0.8f * (i % 5), 1.6f - 0.8f * (i / 5), 0.7f, 0.7f);
            cell.controller = grid.GetComponent<Level020Controller>();
            // The ball is (column + row) % 5, except that cells 0 and 1 are adjusted by +1 and -1.
            // Cell 0 gets ball 1 and cell 1 gets ball 0, the two swapped; the test taps C0 and
            // then C1.
            Art("Ball", cell.gameObject, 0, 0, 0.5f, 0.5f).sprite = balls[(i % 5 + i / 5 + (i < 2 ? 1 - 2 * i : 0) + 5) % 5];
            Obj("Ok", cell.gameObject, 0, 0).SetActive(false);
        }
        Load(20);
        Tap("Grid/C0", 0.6f);
        Tap("Grid/C1", 0.6f);
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level021()
    {
        GameObject root = NewLevel(21);
        GameObject closed = Art("ClosedBox", root, 1.2f, -2, 1.2f, 1).gameObject;
        Entity a = Add<Entity>("A", closed, -0.3f, 0, 0.4f, 0.4f);
        Entity b = Add<Entity>("B", closed, 0.3f, 0, 0.4f, 0.4f);
        // The items sit inside the inactive closed box; tapping Box reveals them, and they are
        // picked into cells 0 and 1 in tap order.
        closed.SetActive(false);
        Add<Level021Box>("Box", root, 1.2f, -2, 1.2f, 1).closedBox = closed;
        Level021Wall wall = Add<Level021Wall>("Wall", root, -1, 1, 2, 1);
        // The wall wants A, then B, then A again.
        wall.sequence = new[] { a, b, a };
        wall.highlight = Art("Highlight", root, -1.98f, 1.6f, 0.2f, 0.2f).transform;
        Load(21);
        Tap("Box");
        Tap("ClosedBox/A");
        Tap("ClosedBox/B", 1);
        // Using B first is wrong and leaves the level closed. The test then selects cell 0 again
        // for the third step, after A was already used once.
        TapCell(1);
        Tap("Wall");
        AssertClosed();
        TapCell(0);
        Tap("Wall");
        TapCell(1);
        Tap("Wall");
        TapCell(0);
        Tap("Wall");
        AssertOpened();
    }

    [Fact]
    public void Level022()
    {
        GameObject root = NewLevel(22);
        Level022Controller lc = Obj("Pad", root, 0, -1, typeof(Level022Controller)).GetComponent<Level022Controller>();
        lc.validPassword = "312";
        lc.currentPassword = "";
        // Keys K1 to K3 sit at x -1, 0 and 1 and send "1", "2" and "3"; the valid password is 312.
        for (int i = 1; i <= 3; i++)
        {
            Level022Button button = Add<Level022Button>("K" + i, lc.gameObject, -2 + i, 0, 0.8f, 0.8f);
            button.key = i.ToString();
            button.controller = lc;
        }
        Load(22);
        // Starting with 2 is wrong; the next three taps enter 3, 1, 2.
        Tap("Pad/K2", 0.8f);
        AssertClosed();
        Tap("Pad/K3");
        Tap("Pad/K1");
        Tap("Pad/K2");
        AssertOpened();
    }

    [Fact]
    public void Level023()
    {
        GameObject root = NewLevel(23);
        Level023Controller lc = Obj("Arrows", root, 0, 0, typeof(Level023Controller)).GetComponent<Level023Controller>();
        lc.arrows = new Level023Arrow[3];
        for (int i = 0; i < 3; i++)
        {
            lc.arrows[i] = Add<Level023Arrow>("A" + i, lc.gameObject, -1.2f + 1.2f * i, 0);
            // Arrows get required indices 3, 2 and 1, and the tap counts below are the same
            // numbers.
            lc.arrows[i].requiredIndex = 3 - i;
            lc.arrows[i].controller = lc;
        }
        Load(23);
        TapRounds("Arrows/A", new[] { 3, 2, 1 }, 1);
        AssertOpened();
    }

    [Fact]
    public void Level024()
    {
        GameObject root = NewLevel(24);
        UnityEngine.UI.Button pad = Add<UnityEngine.UI.Button>("Keypad", root, 1.5f, 0, 0.6f, 0.8f);
        LevelKeyboardController keys = pad.gameObject.AddComponent<LevelKeyboardController>();
        // No level-24 script opens the keyboard: the keypad's Button does.
        pad.onClick.AddListener(keys.ShowKeyboard);
        Level024Controller lc = Obj("Lock", root, 0, 0, typeof(Level024Controller)).GetComponent<Level024Controller>();
        lc.controller = keys;
        keys.validPassword = "2024";
        // When 2024 is entered, the keyboard calls the method named OnUnlocked on the
        // Level024Controller.
        keys.onValidPasswordEntered = "OnUnlocked";
        keys.onValidPasswordEnteredComponent = lc;
        Load(24);
        // The rate dialog comes up at level 24.
        Host.Tap(GameObject.Find("/Interface/RateDialog/LaterButton"));
        Wait(0.6f);
        Tap("Keypad", 1.2f);
        Type("1111");
        AssertClosed();
        Type("2024");
        AssertOpened();
    }

    [Fact]
    public void Level025()
    {
        GameObject root = NewLevel(25);
        Level025Controller lc = Obj("Rail", root, 0, 0, typeof(Level025Controller)).GetComponent<Level025Controller>();
        lc.balls = new Level025Ball[2];
        for (int i = 0; i < 2; i++)
        {
            // Two balls on the rail at y -1 and 0, both starting at x 0 and bouncing between -1.5
            // and 1.5. B0's target is -1.5 and B1's is 1.5.
            lc.balls[i] = Add<Level025Ball>("B" + i, lc.gameObject, 0, i - 1, 0.5f, 0.5f);
            lc.balls[i].leftBounce = -1.5f;
            lc.balls[i].rightBounce = 1.5f;
            lc.balls[i].targetPosition = 3 * i - 1.5f;
            lc.balls[i].controller = lc;
        }
        Load(25);
        // Only the first ball moved: still closed. Each is dragged 1.2 units toward its target.
        DragBy("Rail/B0", -1.2f, 0);
        AssertClosed();
        DragBy("Rail/B1", 1.2f, 0);
        AssertOpened();
    }

    [Fact]
    public void Level026()
    {
        GameObject root = NewLevel(26);
        Level026Controller lc = Obj("Cards", root, 0, 0, typeof(Level026Controller)).GetComponent<Level026Controller>();
        Sprite[] faces = { Sprite(), Sprite() };
        for (int i = 0; i < 4; i++)
        {
            Level026Cell cell = Add<Level026Cell>("C" + i, lc.gameObject, -1.5f + i, 0, 0.8f, 0.8f);
            cell.controller = lc;
            // Faces alternate by i % 2, so C0 matches C2 and C1 matches C3; each face starts
            // hidden.
            Art("Face", cell.gameObject, 0, 0, 0.6f, 0.6f).sprite = faces[i % 2];
            cell.transform.GetChild(0).gameObject.SetActive(false);
        }
        Load(26);
        // C0 and C1 differ, so the level stays closed; the 1 s wait lets them turn back before the
        // matching pairs are tapped.
        Tap("Cards/C0");
        Tap("Cards/C1", 1);
        AssertClosed();
        Tap("Cards/C0");
        Tap("Cards/C2", 0.6f);
        Tap("Cards/C1");
        Tap("Cards/C3", 1.6f);
        AssertOpened();
    }

    [Fact]
    public void Level028()
    {
        GameObject root = NewLevel(28);
        GameObject pad = Obj("Pad", root, 0, 0, typeof(Level028Controller));
        for (int i = 0; i < 8; i++)
        {
            Level028Button button = Add<Level028Button>("B" + i, pad, -1.5f + i % 4, 1 - i / 4, 0.8f, 0.8f);
            // Button i sends the i-th letter of "PASSWORD"; its Letter child starts hidden.
            button.key = "PASSWORD".Substring(i, 1);
            button.controller = pad.GetComponent<Level028Controller>();
            Obj("Letter", button.gameObject, 0, 0).SetActive(false);
        }
        Load(28);
        // B1 alone is a wrong start; tapping B0 to B7 in order then spells the whole word.
        Tap("Pad/B1", 1);
        AssertClosed();
        for (int i = 0; i < 8; i++) Tap("Pad/B" + i);
        AssertOpened();
    }

    [Fact]
    public void Level029()
    {
        // The second argument is taken positionally; the level's own door gets the Level002Door
        // below.
        GameObject root = NewLevel(29, true);
        Level029Cleaner cleaner = Add<Level029Cleaner>("Cleaner", root, 1, -2.5f, 0.8f, 0.4f);
        // The cleaner starts disabled, with its key inactive. It is expected to move between -1.5
        // and 2 once its key, the falling one, is in place.
        cleaner.enabled = false;
        cleaner.bounceLeft = -1.5f;
        cleaner.bounceRight = 2;
        cleaner.key = Add<Entity>("Key", root, 0, 0, 0.4f, 0.2f).gameObject;
        cleaner.key.SetActive(false);
        Level029Key falling = Add<Level029Key>("Falling", root, -1.5f, 1.8f, 0.4f, 0.2f);
        falling.cleaner = cleaner;
        cleaner.keyInHole = falling.gameObject;
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level002Door>().targetEntity = cleaner.key.GetComponent<Entity>();
        Load(29);
        Tap("Falling", 1);
        // Left tilt for 3 s, a tap on the cleaner, right tilt for 2 s, then a second tap are
        // expected to release the key entity.
        Host.Tilt(new Vector3(-1, 0, 0));
        Wait(3);
        Host.Tilt(Vector3.zero);
        Tap("Cleaner");
        Host.Tilt(new Vector3(1, 0, 0));
        Wait(2);
        Host.Tilt(Vector3.zero);
        Tap("Cleaner", 0.6f);
        // The released key is picked into cell 0, selected and used on the door.
        Tap("Key", 1);
        TapCell(0);
        Tap("Door");
        AssertOpened();
    }

    [Fact]
    public void Level030()
    {
        GameObject root = NewLevel(30);
        GameObject field = Obj("Field", root, 0, 0, typeof(Level030Controller));
        for (int i = 0; i < 4; i++)
        {
            Level030Cell cell = Add<Level030Cell>("C" + i, field, -0.5f + i % 2, 0.5f - i / 2, 0.9f, 0.9f);
            // Cells 0, 2 and 3 are required and cell 1 is not; exactly the three required ones are
            // tapped.
            cell.required = i != 1;
            cell.controller = field.GetComponent<Level030Controller>();
        }
        // The field starts inactive at scale zero; the Pult is tapped and given 0.6 s before the
        // field's cells are tapped.
        field.transform.localScale = Vector3.zero;
        field.SetActive(false);
        Add<Level030Pult>("Pult", root, 1.5f, -2.5f, 0.6f, 0.6f).field = field.transform;
        Load(30);
        Tap("Pult", 0.6f);
        Tap("Field/C0");
        Tap("Field/C2");
        Tap("Field/C3");
        Wait(1);
        AssertOpened();
    }

    [Fact]
    public void Level031()
    {
        GameObject root = NewLevel(31, true);
        Level031Pot pot = Add<Level031Pot>("Pot", root, 0, -2, 1, 1);
        // Shovel, Seed and Water are picked in that order into cells 0, 1 and 2.
        pot.shovel = Add<Entity>("Shovel", root, -1.8f, -2.5f, 0.4f, 0.4f);
        pot.seed = Add<Entity>("Seed", root, -1.2f, -2.5f, 0.4f, 0.4f);
        pot.water = Add<Entity>("Water", root, 1.5f, -2.5f, 0.4f, 0.4f);
        pot.ground = Art("Ground", pot.gameObject, 0, 0.4f, 1, 0.2f);
        pot.plant = Art("Plant", root, 0, -1, 0.6f, 1);
        // The key is an entity whose SpriteRenderer the pot holds; it and the plant start
        // inactive.
        pot.key = Add<Entity>("Key", root, 0.2f, -1, 0.4f, 0.2f).GetComponent<SpriteRenderer>();
        pot.plant.gameObject.SetActive(false);
        pot.key.gameObject.SetActive(false);
        root.GetComponent<LevelController>().door.gameObject.AddComponent<Level002Door>().targetEntity = pot.key.GetComponent<Entity>();
        Load(31);
        Tap("Shovel");
        Tap("Seed");
        Tap("Water", 1);
        // Using the seed first is wrong and keeps the level closed. The working order is shovel
        // (cell 0), seed (cell 1), then water (cell 2), with 1.2 s after the shovel and after the
        // water.
        TapCell(1);
        Tap("Pot");
        AssertClosed();
        TapCell(0);
        Tap("Pot", 1.2f);
        TapCell(1);
        Tap("Pot");
        TapCell(2);
        Tap("Pot", 1.2f);
        // The key that appears is picked into cell 0 and used on the level's door.
        Tap("Key", 1);
        TapCell(0);
        Tap("Door");
        AssertOpened();
    }
}
