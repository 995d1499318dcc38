/*
 * Tests the shared inventory, the password keyboard and the drag, rotate, tilt and shake
 * behaviours by building a level in code, loading it and driving it with simulated input. Each
 * test adds objects to the level's prefab first, then calls Load, then acts through Host taps,
 * presses, moves and tilts or the Tap, DragBy and Type helpers. Between steps it waits a set
 * number of simulated seconds. It then checks the inventory cells, transforms, played audio clips
 * and the level's opened state. Setup must come before Load, since each test changes the level's
 * objects only before it calls Load. The small nested subclasses make the input behaviours usable
 * as components and count their callbacks.
 */
using System.Linq;
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryAndInputTests : Fixture
{
    /// <summary>
    /// Empty subclasses: the drag and rotate tests add and look up Slider and Dial as their
    /// component types.
    /// </summary>
    public class Slider : ExtraDragBehaviour { }

    public class Dial : ExtraRotateBehaviour { }

    /// <summary>
    /// Counts each tilt callback so the final assertion can compare exact totals.
    /// </summary>
    public class Tilter : TiltBehaviour
    {
        public int left, right;
        public override void OnTiltLeft() { left++; }
        public override void OnTiltRight() { right++; }
    }

    /// <summary>
    /// Counts finished shakes; the shake test expects exactly one.
    /// </summary>
    public class Shaker : ShakeBehaviour
    {
        public int shaken;
        public override void OnShakeComplete() { shaken++; }
    }

    /// <summary>
    /// Looks up the i-th inventory cell by its absolute scene path; GameObject.Find gives null if
    /// no such object is active.
    /// </summary>
    static GameObject Cell(int i) { return GameObject.Find("/Interface/Inventory/Cell" + i); }

    /// <summary>
    /// The Toggle's isOn is what these tests read as "this cell's item is selected".
    /// </summary>
    static bool On(int i) { return Cell(i).GetComponent<Toggle>().isOn; }

    static void TapCell(int i)
    {
        Host.Tap(Cell(i));
        // Gives the cell 0.1 s of simulated time to react before the caller's next tap or
        // assertion.
        Wait(0.1f);
    }

    // An item as the prefab holds it: shown and tappable, or a hidden result (active, its renderer off).
    T Item<T>(string name, float x, float y, bool shown = true) where T : Entity
    {
        // A hidden result gets no size from Add; Art gives it only a sprite object, and T is added
        // to that object.
        T item = shown ? Add<T>(name, Prefab, x, y, 0.4f, 0.4f) : Art(name, Prefab, x, y).gameObject.AddComponent<T>();
        item.GetComponent<SpriteRenderer>().enabled = shown;
        return item;
    }

    [Fact]
    public void InventoryPicksSelectsCombinesAndUses()
    {
        // Stick and Hook combine into the hidden Tool, and the lock only accepts Tool, so opening
        // the level proves the combination worked.
        NewLevel(3);
        Entity stick = Item<Entity>("Stick", 0, 1), hook = Item<Entity>("Hook", 1, 1), tool = Item<Entity>("Tool", 0, 0, false);
        // The stick is 2 by 0.5 units, wider than the other items; the later scale check of 0.5
        // depends on this width.
        stick.GetComponent<SpriteRenderer>().sprite = Sprite(2, 0.5f);
        stick.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
        stick.combineWith = hook;
        stick.combineResult = tool;
        Add<Level002Door>("Lock", Prefab, -1, -1, 0.6f, 0.6f).targetEntity = tool;
        Load(3);
        GameObject item = Find("Stick");
        // Flight time assumes the item travels 10 units per second: from 5 units away it lands
        // after 0.5 s.
        float flight = Vector2.Distance(item.transform.position, Cell(0).transform.position) / 10;
        Host.Tap(item);
        Assert.Contains("PickItem", AudioSource.PlayedClips);
        // Stops 0.15 s before landing: the item must still be inactive and the push effect near
        // cell 0. The next 0.3 s takes it past landing, and it is then parented to the cell.
        Wait(flight - 0.15f);
        Assert.False(item.activeSelf);
        // The effect is found by the name Unity gives an instantiated copy, "(Clone)" appended.
        Assert.True(Vector2.Distance(GameObject.Find("PushEffect(Clone)").transform.position, Cell(0).transform.position) < 1.5f);
        Wait(0.3f);
        Assert.True(item.activeSelf && item.transform.parent == Cell(0).transform);
        Assert.Equal(0.5f, item.transform.localScale.x, 3);
        // Hook goes to the next free cell, cell 1.
        Tap("Hook", 1);
        TapCell(0);
        Assert.True(On(0));
        TapCell(0);
        Assert.False(On(0));
        // Selecting Stick and then tapping Hook's cell combines them: Hook's cell empties and Tool
        // takes cell 0.
        TapCell(0);
        TapCell(1);
        Assert.True(Cell(1).GetComponent<Cell>().isEmpty());
        Assert.Equal("Tool", Cell(0).GetComponent<Cell>().GetEntity().name);
        // Using the selected Tool on the lock takes it out of the inventory and opens the level.
        TapCell(0);
        Tap("Lock");
        Assert.True(Cell(0).GetComponent<Cell>().isEmpty());
        AssertOpened();
    }

    [Fact]
    public void FullInventoryTakesNothingAndOnlyListedItemsCombine()
    {
        // Five items for four cells: A, B, C and D fill cells 0 to 3, so E has nowhere to go.
        NewLevel(3);
        ExtendedEntity a = Item<ExtendedEntity>("A", -1.5f, 1);
        Entity c = Item<Entity>("C", 0, 1);
        // The null entry is in the list too; only C is a listed partner, so B's cell must not
        // combine with A.
        a.combineWithEntities = new Entity[] { null, c };
        a.combineResult = Item<Entity>("AC", 0, 0, false);
        Item<Entity>("B", -0.5f, 1);
        Item<Entity>("D", 0.5f, 1);
        Item<Entity>("E", 1.5f, 1);
        Load(3);
        foreach (string name in new[] { "A", "B", "C", "D" }) Tap(name, 0.1f);
        GameObject e = Find("E");
        Tap("E", 1);
        // E stays in the level, active and parented to the level's transform.
        Assert.True(e.activeSelf && e.transform.parent == Level.transform);
        // Tapping B's cell while A is selected does not combine them: the selection moves from
        // cell 0 to cell 1.
        TapCell(0);
        TapCell(1);
        Assert.True(On(1) && !On(0));
        // With A selected again, tapping C's cell combines them. AC goes to cell 0, cell 2 empties
        // and B stays in cell 1.
        TapCell(0);
        TapCell(2);
        Assert.Equal("AC", Cell(0).GetComponent<Cell>().GetEntity().name);
        Assert.True(Cell(2).GetComponent<Cell>().isEmpty() && !Cell(1).GetComponent<Cell>().isEmpty());
    }

    [Fact]
    public void UsageResultLandsAndTheInventoryEmptiesOnLoadAndMenu()
    {
        NewLevel(3);
        ExtendedEntity u = Item<ExtendedEntity>("U", 0, 1);
        // An empty partner list: U has no combination and only a usage result.
        u.combineWithEntities = new Entity[0];
        u.usageResult = Item<Entity>("R", 0, 0, false);
        // The result waits inactive, never started, until it is pushed.
        u.usageResult.gameObject.SetActive(false);
        // The lock targets U itself; using U on it should put the usage result R in U's cell.
        Add<Level002Door>("Lock", Prefab, -1, -1, 0.6f, 0.6f).targetEntity = u;
        Load(3);
        Tap("U", 1);
        TapCell(0);
        Tap("Lock");
        Cell cell = Cell(0).GetComponent<Cell>();
        Assert.Equal("R", cell.GetEntity().name);
        // R is asserted both active and visible after the push, so the hidden-result setup is
        // undone at that point.
        Assert.True(cell.GetEntity().gameObject.activeSelf && cell.GetEntity().GetComponent<SpriteRenderer>().enabled);
        AssertOpened();
        // Loading the level again must clear the inventory.
        Load(3);
        Assert.True(cell.isEmpty());
        Tap("U", 1);
        Assert.False(cell.isEmpty());
        // Going through the pause dialog to the main menu also clears the inventory; the waits
        // cover the dialog and the menu transition.
        Host.Tap(GameObject.Find("/Interface/Inventory/PauseButton"));
        Wait(0.6f);
        Host.Tap(GameObject.Find("/Interface/PauseDialog/MenuButton"));
        Wait(1.5f);
        Assert.True(cell.isEmpty() && GameObject.Find("/Interface/MainMenu") != null);
    }

    // Level 006 as its prefab holds it (a Level006Keyboard lock): also that level's one test.
    [Fact]
    public void PasswordKeyboardOpensTheLock()
    {
        // The controller calls the method named by the string onValidPasswordEntered on
        // onValidPasswordEnteredComponent once the password 4213 is typed.
        NewLevel(6);
        Level006Keyboard lockObject = Add<Level006Keyboard>("Lock", Prefab, 0, 1, 0.8f, 0.8f);
        LevelKeyboardController keys = lockObject.gameObject.AddComponent<LevelKeyboardController>();
        keys.validPassword = "4213";
        keys.onValidPasswordEntered = "OnLockOpened";
        keys.onValidPasswordEnteredComponent = lockObject;
        Load(6);
        Text text = GameObject.Find("/Interface/KeyboardWrapper/Keyboard/Panel/Password").GetComponent<Text>();
        Tap("Lock", 1.1f);
        // Tapping the lock brings the keyboard to local x 0, where the test reads it as shown.
        Assert.Equal(0, MainScene.Keyboard.transform.localPosition.x, 3);
        // Typing "x" moves the keyboard to local x -5 after 1.1 s; the next tap shows it again.
        Type("x");
        Wait(1.1f);
        Assert.Equal(-5, MainScene.Keyboard.transform.localPosition.x, 3);
        Tap("Lock", 1.1f);
        // A wrong four-digit entry shows ERROR and leaves the level closed.
        Type("1111");
        Wait(1.1f);
        Assert.Equal("ERROR", text.text);
        AssertClosed();
        // After ERROR the next digits are shown on their own, not appended to the error text.
        Type("42");
        Assert.Equal("42", text.text);
        // The "c" is typed while "42" is still shown; the test then expects the full password to
        // give SUCCESS and open the lock.
        Type("c4213");
        Assert.Equal("SUCCESS", text.text);
        AssertOpened();
    }

    [Fact]
    public void DragsStayWithinTheirLimitsByAxis()
    {
        NewLevel(3);
        // H may move only along x and V only along y. Both get the same limits: x -1.5 to 0.5 and
        // y -1 to 1.6.
        DragBehaviour h = Add<DragBehaviour>("H", Prefab, 0, 1.5f, 0.6f, 0.6f), v = Add<DragBehaviour>("V", Prefab, 0, 0, 0.6f, 0.6f);
        h.dragDirection = DragBehaviour.Direction.Horizontal;
        v.dragDirection = DragBehaviour.Direction.Vertical;
        foreach (DragBehaviour d in new[] { h, v })
        {
            d.dragTarget = d.transform;
            d.onDragSound = "";
            d.horizontalLimits = new Vector2(-1.5f, 0.5f);
            d.verticalLimits = new Vector2(-1, 1.6f);
        }
        // Only H gets a sound; the assertion below checks that its clip was played.
        h.onDragSound = "DragTable";
        // B may move on both axes, with x limited to -2 to 0 and y to -3 to -1.5.
        Slider b = Add<Slider>("B", Prefab, -1, -2, 0.6f, 0.6f);
        b.dragTarget = b.transform;
        b.dragDirection = ExtraDragBehaviour.Direction.Both;
        b.horizontalLimits = new Vector2(-2, 0);
        b.verticalLimits = new Vector2(-3, -1.5f);
        Load(3);
        int completed = 0;
        // Only H's completion event is counted, so the count of 1 belongs to H's single drag.
        Get<DragBehaviour>("H").onDragCompletedEvent += t => completed++;
        DragBy("H", 3, 3);
        DragBy("V", 2, -3);
        // H starts at (0, 1.5). Dragging (3, 3) clamps x to 0.5 and ignores y. V starts at (0, 0).
        // Dragging (2, -3) ignores x and clamps y to -1.
        Assert.Equal(new Vector3(0.5f, 1.5f, 0), Find("H").transform.localPosition);
        Assert.Equal(new Vector3(0, -1, 0), Find("V").transform.localPosition);
        Assert.Equal(1, completed);
        Assert.Contains("DragTable", AudioSource.PlayedClips);
        Slider s = Get<Slider>("B");
        // Select is deferred: the drags run only when ToArray enumerates edges, in order, each
        // starting where the last one ended.
        var edges = new[] { (-3f, -3f), (1f, 0.75f), (0.95f, 0.7f), (3f, 3f) }.Select(d =>
        {
            DragBy("B", d.Item1, d.Item2);
            return s.GetHorizontalPosition() + "/" + s.GetVerticalPosition();
        });
        // From (-1, -2): (-3, -3) clamps to (-2, -3), Left/Bottom. (1, 0.75) reaches (-1, -2.25),
        // the middle of both ranges. (0.95, 0.7) reaches (-0.05, -1.55), Right/Top just short of
        // the limits. (3, 3) clamps to (0, -1.5).
        Assert.Equal(new[] { "Left/Bottom", "Middle/Middle", "Right/Top", "Right/Top" }, edges.ToArray());
        Assert.Equal(new Vector3(0, -1.5f, 0), Find("B").transform.localPosition);
    }

    // A press at the angle `from` (degrees) on a circle of 0.6 around the object, moved in 5 degree steps to `to`.
    static void Turn(GameObject dial, float from, float to)
    {
        // At turns a point 0.6 units right of the centre by a degrees counter-clockwise about z
        // and returns its screen position.
        Vector2 At(float a) { return Camera.main.WorldToScreenPoint(dial.transform.position + Quaternion.Euler(0, 0, a) * Vector3.right * 0.6f); }
        Host.Press(At(from));
        // to - from must be a multiple of 5, or a never equals to and the loop does not end; 0 to
        // 45 makes 9 moves.
        for (float a = from, step = to > from ? 5 : -5; a != to; a += step) Host.Move(At(a + step));
        Host.Release();
    }

    [Fact]
    public void DialsTurnWithThePointerWithinLockAndLimits()
    {
        NewLevel(3);
        // Any turns freely and plays Pip on ticks. Cw accepts only clockwise turns. Limited stays
        // within -30 to 30 degrees.
        Dial any = Add<Dial>("Any", Prefab, -1.2f, 1, 1.6f, 1.6f), cw = Add<Dial>("Cw", Prefab, 1.2f, 1, 1.6f, 1.6f), limited = Add<Dial>("Limited", Prefab, 0, -1.5f, 1.6f, 1.6f);
        any.playTickSound = true;
        any.onTickSound = "Pip";
        cw.direction = ExtraRotateBehaviour.Direction.Clockwise;
        limited.limitRotation = true;
        limited.limitMin = -30;
        limited.limitMax = 30;
        Load(3);
        float Angle(string name) { return Find(name).transform.localEulerAngles.z; }
        Turn(Find("Any"), 0, 45);
        Assert.Equal(45, Angle("Any"), 1);
        // A 45-degree turn is expected to produce exactly two Pip ticks.
        Assert.Equal(2, AudioSource.PlayedClips.Count(c => c == "Pip"));
        Turn(Find("Cw"), 0, 45);
        // A counter-clockwise turn leaves the clockwise-only dial at 0. The clockwise turn then
        // shows as 315, since localEulerAngles reports 0 to 360.
        Assert.Equal(0, Angle("Cw"), 1);
        Turn(Find("Cw"), 0, -45);
        Assert.Equal(315, Angle("Cw"), 1);
        Turn(Find("Limited"), 0, 45);
        // Limited stops at 30 going up. Turning down from there stops at -30, which reads as 330.
        Assert.Equal(30, Angle("Limited"), 1);
        Turn(Find("Limited"), 0, -90);
        Assert.Equal(330, Angle("Limited"), 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TiltAndShakeFollowTheAcceleration()
    {
        NewLevel(3);
        Obj("Tilter", Prefab, 0, 0, typeof(Tilter));
        Obj("Shaker", Prefab, 0, 0, typeof(Shaker)).GetComponent<Shaker>().speed = 3.3f;
        // Tilting before Load gives the behaviours a resting reading of (0, -1, 0) to start from.
        Host.Tilt(new Vector3(0, -1, 0));
        Load(3);
        Shaker shake = Get<Shaker>("Shaker");
        for (int i = 0; i < 11; i++)
        {
            Assert.Equal(0, shake.shaken);
            // The first tilt nudges x to 0.05; after that x alternates 0.5 and -0.5 every 0.15 s.
            // No shake counts during the first ten tilts, and exactly one counts after the
            // eleventh.
            Host.Tilt(new Vector3(i == 0 ? 0.05f : i % 2 - 0.5f, -1, 0));
            Wait(0.15f);
        }
        Assert.Equal(1, shake.shaken);
        Tilter tilt = Get<Tilter>("Tilter");
        // Half-second tilts at x -0.85, 0.7 and 0.85 are expected to end with equal counts, 15
        // left and 15 right.
        foreach (float x in new[] { -0.85f, 0.7f, 0.85f })
        {
            Host.Tilt(new Vector3(x, -0.5f, 0));
            Wait(0.5f);
        }
        Assert.Equal((15, 15), (tilt.left, tilt.right));
    }
}
