/*
 * Checks the help mode that starts when the rewarded video is watched from the help dialog. The
 * level plays again with the hint frames of its HelpController under /Interface/HelpContainer, one
 * active at a time, and the input module in Help mode lets through only input that fits the active
 * frame's touch points. The tests build the hint frames in code with Frame and feed taps and drags
 * at world points through the main camera. After each step they check which frame is active and
 * which filter mode holds. They also check that leaving the level clears the help away and turns
 * the filter back to Normal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelpModeTests : Fixture
{
    // Level 1: a box that slides up (the hint's tap, switching after 1.1 s) over a bin, and the door button.
    // The hint (world points): tap the box, tap at (0, -1), drag along y -2.
    void BuildLevel()
    {
        GameObject root = NewLevel(1);
        // The door button: once the hints are done, tapping it opens the room, as AssertOpened
        // checks at the end.
        Add<Level001Button>("Button", root, 1.2f, 0, 0.4f, 0.4f);
        Level009Garbage bin = Add<Level009Garbage>("Bin", root, -1, 0, 0.4f, 0.4f);
        bin.openedGarbage = Obj("Opened", root, -1, -1);
        bin.openedGarbage.SetActive(false);
        // The box is placed in front of the bin at z -1. After the first hint's tap it is expected
        // at y 0.6, which is checked while paused.
        Level016Box box = Obj("Box", root, -1, 0, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Level016Box)).GetComponent<Level016Box>();
        box.transform.localPosition = new Vector3(-1, 0, -1);
        box.targetPosition = new Vector3(-1, 0.6f, -1);
        GameObject help = Host.Prefab("Help");
        root.GetComponent<LevelController>().helpController = help.AddComponent<HelpController>();
        Frame(help, false, new Vector2(-1, 1));
        Frame(help, true, new Vector2(0, -1));
        // One frame per hint step. The third frame has two points, the start and the end of its
        // drag.
        Frame(help, false, new Vector2(-1.5f, -2), new Vector2(1.5f, -2));
    }

    // A hint frame whose touch points lie at the given world points (the help container is the UI at scale 0.01).
    static void Frame(GameObject help, bool onTouch, params Vector2[] world)
    {
        RectTransform Ui(string name, Transform parent, Vector2 at)
        {
            RectTransform t = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            t.SetParent(parent, false);
            // 100 UI units per world unit, so the point (-1.5, -2) sits at anchored position
            // (-150, -200).
            t.anchoredPosition = at * 100;
            return t;
        }
        HelpFrame frame = Ui("Frame", help.transform, Vector2.zero).gameObject.AddComponent<HelpFrame>();
        frame.touchPoints = world.Select(p => (Transform)Ui("Point", frame.transform, p)).ToArray();
        frame.view = Ui("View", frame.transform, Vector2.zero);
        frame.enableDragAnimation = true;
        // Only the second frame of BuildLevel sets this. The test sees that frame give way at once
        // on its tap, while the first frame's switch comes only after the box has moved.
        frame.nextFrameOnTouch = onTouch;
    }

    void WatchVideo()
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/HelpButton"));
        Wait(0.6f);
        Host.Tap(GameObject.Find("/Interface/HelpDialog/Content/TabAds/WatchVideoButton"));
        Wait(2);
        Assert.Equal(ExtendedInputModule.Mode.Help, MainScene.InputModule.inputFilterMode);
        // Level is read again so that Find and Tap search the level that plays after the video,
        // not the one loaded before it.
        Level = Game.GetCurrentLevel();
    }

    void TapAt(Vector2 world)
    {
        Host.Tap(Camera.main.WorldToScreenPoint(world));
        Wait(0.1f);
    }

    static bool Shows(string path) { return GameObject.Find(path) != null; }

    [Fact]
    public void HelpModeReplaysTheLevelWithItsHintFrames()
    {
        BuildLevel();
        Load(1);
        // The rate dialog would open on this level.
        PlayerPrefs.SetInt("RateOnLevel", 1);
        WatchVideo();
        Transform help = GameObject.Find("/Interface/HelpContainer").transform.GetChild(0);
        GameObject[] frames = Enumerable.Range(0, 3).Select(i => help.GetChild(i).gameObject).ToArray();
        Assert.Equal(new[] { true, false, false }, frames.Select(f => f.activeSelf));
        Assert.False(Shows("/Interface/Tutorial/Message") || Shows("/Interface/RateDialog"));
        Vector3 view = frames[0].transform.Find("View").eulerAngles;
        Wait(0.3f);
        // The hint view's rotation changes within 0.3 s, so the first frame is animated.
        Assert.NotEqual(view, frames[0].transform.Find("View").eulerAngles);

        TapAt(new Vector2(1.2f, 1));
        // A tap away from the active frame's point opens nothing.
        Assert.False(Shows("/Corridor"));
        TapAt(new Vector2(-1, 1));
        TapAt(new Vector2(-1, 1));
        Assert.True(Find("Bin").activeSelf);
        Host.Tap(GameObject.Find("/Interface/Inventory/PauseButton"));
        // Pausing drops the filter back to Normal.
        Assert.Equal(ExtendedInputModule.Mode.Normal, MainScene.InputModule.inputFilterMode);
        Wait(1);
        Assert.Equal(0.6f, Find("Box").transform.localPosition.y, 2);
        // By now the second frame is switched on, but an inactive parent hides it until Continue
        // is tapped.
        Assert.True(frames[1].activeSelf && !frames[1].activeInHierarchy);
        Host.Tap(GameObject.Find("/Interface/PauseDialog/ContinueButton"));
        Wait(0.6f);
        Assert.True(frames[1].activeInHierarchy && !frames[0].activeSelf);

        // A tap 0.2 units from the point (0, -1) still counts, and the frame passes to the last
        // one at once.
        TapAt(new Vector2(0.2f, -1));
        Assert.True(frames[2].activeSelf && !frames[1].activeSelf);
        DragAt(new Vector2(-1.5f, -2), new Vector2(1.5f, -2));
        Assert.False(frames[2].activeSelf);
        // The drag through both points ends the last frame and turns the filter back to Normal, so
        // the button tap reaches the level.
        Assert.Equal(ExtendedInputModule.Mode.Normal, MainScene.InputModule.inputFilterMode);
        Tap("Button");
        AssertOpened();
    }

    // Each leaves the level from the pause dialog while the box's frame switch is pending.
    [Fact]
    public void RestartMenuAndSkipCleanTheHelpAway()
    {
        BuildLevel();
        // Level 2 is registered bare so that the skip has a level to go to. The loop ends there,
        // as the final assertion checks.
        GameObject next = Host.Prefab("Level002");
        next.AddComponent<LevelController>();
        Host.RegisterAsset("Levels/Level002", next);
        Load(1);
        foreach (string button in new[] { "RestartButton", "MenuButton", "SkipButton" })
        {
            WatchVideo();
            // The tap at the first hint point starts the box's slide, so each exit happens while
            // the frame switch is pending.
            TapAt(new Vector2(-1, 1));
            Host.Tap(GameObject.Find("/Interface/Inventory/PauseButton"));
            Wait(0.6f);
            Host.Tap(GameObject.Find("/Interface/PauseDialog/" + button));
            Wait(0.6f);
            if (button == "SkipButton")
            {
                Host.Tap(GameObject.Find("/Interface/RewardedDialog/YesButton"));
            }
            Wait(3);
            Assert.Equal(0, GameObject.Find("/Interface/HelpContainer").transform.childCount);
            Assert.Equal(ExtendedInputModule.Mode.Normal, MainScene.InputModule.inputFilterMode);
            Assert.Empty(Host.Errors);
            if (button == "MenuButton")
            {
                Assert.True(Shows("/Interface/MainMenu"));
                // The menu exit leaves the level, so level 1 is loaded again before the next
                // round.
                Load(1);
            }
        }
        Assert.Equal(2, Game.GetCurrentLevel().id);
    }

    [Fact]
    public void HintFilterDropsMissedDragsAndOtherCells()
    {
        GameObject root = NewLevel(3), help = Host.Prefab("Help");
        root.GetComponent<LevelController>().helpController = help.AddComponent<HelpController>();
        Frame(help, false, new Vector2(-1.5f, -2), new Vector2(1.5f, -2));
        // The test expects a tap on Cell1, not on Cell0, to fit this frame's single point.
        Frame(help, false, new Vector2(-0.55f, -3.45f));
        Load(3);
        WatchVideo();
        Transform frames = GameObject.Find("/Interface/HelpContainer").transform.GetChild(0);
        // Starts on the first point but turns back and ends there, missing the end point, so it is
        // dropped.
        DragAt(new Vector2(-1.5f, -2), new Vector2(0, -2), new Vector2(-1.5f, -2));
        // Starts off the first point, at y -1, so it is dropped even though it ends on the second
        // point.
        DragAt(new Vector2(-1.5f, -1), new Vector2(1.5f, -2));
        Assert.True(frames.GetChild(0).gameObject.activeSelf);
        DragAt(new Vector2(-1.5f, -2), new Vector2(1.5f, -2));
        Assert.True(frames.GetChild(1).gameObject.activeSelf);
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell0"));
        Wait(0.1f);
        Assert.True(frames.GetChild(1).gameObject.activeSelf);
        Host.Tap(GameObject.Find("/Interface/Inventory/Cell1"));
        Wait(0.1f);
        Assert.False(frames.GetChild(1).gameObject.activeSelf);
        Assert.Equal(ExtendedInputModule.Mode.Normal, MainScene.InputModule.inputFilterMode);
    }

    // A press at the first world point, moves through the others, a release at the last.
    static void DragAt(params Vector2[] world)
    {
        Vector2[] p = world.Select(w => (Vector2)Camera.main.WorldToScreenPoint(w)).ToArray();
        Host.Press(p[0]);
        for (int i = 1; i < p.Length; i++)
        {
            // Five even steps per segment, moving from p[i - 1] to p[i] at fractions 0.2, 0.4,
            // 0.6, 0.8 and 1.
            for (int k = 1; k <= 5; k++) Host.Move(Vector2.Lerp(p[i - 1], p[i], k / 5f));
        }
        Host.Release();
        Wait(0.1f);
    }
}
