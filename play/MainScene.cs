// The main scene, built in code (there is no scene file): every object, path, tag and inspector field the scripts
// use, shared by play/ and tests/. UI lives under "Interface" (Canvas, scale 0.01): UI sizes and positions are pixels.
// A label text "@Key" is a MultilangLabel with that translation key.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene and keeps handles that tests and Program read back afterwards: the
/// GameManager, the input module, PrivacySync, the levels dialog, the keyboard and the list of
/// showable objects. Each call to Build assigns every one of these statics again.
/// </summary>
public static class MainScene
{
    public static GameManager Game;
    public static ExtendedInputModule InputModule;
    public static PrivacySync Privacy;
    /// <summary>
    /// LevelsDialog stays reachable because the menu's lambdas open and close it and Program reads
    /// its LevelButtons to report their states.
    /// </summary>
    public static GameObject LevelsDialog, Keyboard;
    // What a player sees come and go: the menu, the dialogs, the inventory bar, the balloon, the tutorial, the corridor.
    public static List<GameObject> Dialogs;

    /// <summary>A clean world with fresh PlayerPrefs, the scene built and its first frames run.</summary>
    public static GameManager Start(string prefsFolder = null, string privacyUrl = null)
    {
        // The order matters. The world is reset, then Build fills the statics, then three frames
        // run so every component's Start has run before the caller sends input.
        Host.NewWorld(prefsFolder);
        Build(privacyUrl);
        Host.Frames(3);
        return Game;
    }

    /// <summary>
    /// Every component field is assigned before the roots reach Host.LoadScene at the end, so Awake
    /// and OnEnable already see them. A non-null privacyUrl replaces PrivacySync's private URL
    /// field.
    /// </summary>
    public static GameManager Build(string privacyUrl = null)
    {
        RegisterPrefabs();
        // Root positions are in world units. The camera at z -10 faces the holder (z 0), the
        // effects (z -1) and the corridor (z 10), which all sit at y 1 except the camera.
        var camera = Root("Main Camera", 0, 0, -10);
        var holder = Root("SceneHolder", 0, 1, 0);
        var corridor = Root("Corridor", 0, 1, 10);
        var effects = Root("CompleteLevelEffects", 0, 1, -1);
        var events = Root("EventSystem");
        var managers = Root("GameManager");
        var help = Root("HelpManager");
        var ui = Root("Interface");

        camera.tag = "MainCamera";
        var cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        // Orthographic size 4 makes the view 8 units tall. At the canvas scale of 0.01, that is
        // the 800 pixels of every full-screen panel.
        cam.orthographicSize = 4;
        var stretch = camera.AddComponent<StretchCamera>();
        // The hover strips frame a 4.8 x 8 unit area (480 x 800 pixels). The side strips are 1
        // unit wide at x ±2.9, so their inner edges fall at ±2.4. The top and bottom strips are 1
        // unit tall at y ±4.5, so their inner edges fall at ±4.0.
        Set(stretch, "_hoverLeft", Art("HoverLeft", camera.transform, -2.9f, 0, 1, 8).gameObject);
        Set(stretch, "_hoverRight", Art("HoverRight", camera.transform, 2.9f, 0, 1, 8).gameObject);
        Set(stretch, "_hoverTop", Art("HoverTop", camera.transform, 0, 4.5f, 4.8f, 1).gameObject);
        Set(stretch, "_hoverBottom", Art("HoverBottom", camera.transform, 0, -4.5f, 4.8f, 1).gameObject);
        camera.AddComponent<ScreenShotter>();

        var cc = corridor.AddComponent<CorridorController>();
        corridor.AddComponent<SpriteRenderer>();
        corridor.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        cc.arrow = Art("Arrow", corridor.transform, 0, 0, 1, 1).gameObject;
        cc.braam = Art("Braam", corridor.transform, 0, 0, 1, 1).gameObject;
        // The bless sprite starts inactive with alpha 0, so it stays invisible even after
        // activation until its colour changes.
        cc.bless = Art("Bless", corridor.transform, 0, 0.6f, 3, 3);
        cc.bless.color = new Color(1, 1, 1, 0);
        cc.bless.gameObject.SetActive(false);

        events.AddComponent<EventSystem>();
        // The same module instance the EventSystem uses is kept in the static and given to
        // HelpManager, so hint filtering and tests act on one object.
        InputModule = events.AddComponent<ExtendedInputModule>();

        var gm = Game = managers.AddComponent<GameManager>();
        managers.AddComponent<EventsManager>();
        managers.AddComponent<AudioManager>();
        managers.AddComponent<LevelsManager>();
        var hm = help.AddComponent<HelpManager>();
        hm.inputModule = InputModule;
        gm.sceneHolder = holder;
        gm.corridor = corridor;
        // Neither confetti system loops or plays on awake, so each plays only when something
        // starts it.
        gm.completeLevelSystems = new[] { Particles("Confetti0", effects.transform, -1), Particles("Confetti1", effects.transform, 1) };

        ui.AddComponent<Canvas>();
        // One UI pixel is 0.01 world units, so 800 pixels span the camera's 8-unit height.
        ui.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        var u = ui.transform;

        // The inventory bar: level name, pause and help buttons, the cells. A cell has scale 100, so that a picked
        // item (scaled by Entity to at most 1 x 1.09) fills its 100 x 109 pixels.
        var inventory = Ui("Inventory", u, 0, 0, 480, 800).gameObject;
        var ic = gm.inventoryController = inventory.AddComponent<InventoryController>();
        gm.inventory = inventory;
        ic.levelName = Label("LevelName", inventory.transform, 0, 370, 240, 50);
        Btn("PauseButton", inventory.transform, 190, 370, 80, 50, "||", gm.ShowPauseDialog);
        Btn("HelpButton", inventory.transform, -190, 370, 80, 50, "?", gm.ShowHelpDialog);
        ic.cells = new List<Cell>();
        for (int i = 0; i < 4; i++)
        {
            // The four cells sit at x -165, -55, 55 and 165 (a step of 110) on row y -345. Each
            // rect is 1 x 1.09 pixels before the scale of 100, which makes it 100 x 109.
            var cell = Img("Cell" + i, inventory.transform, -165 + 110 * i, -345, 1, 1.09f, new Color(1, 1, 1, 0.3f)).gameObject;
            cell.transform.localScale = new Vector3(100, 100, 1);
            // The Toggle is not interactable, so a tap on a cell does not flip it.
            cell.AddComponent<Toggle>().interactable = false;
            ic.cells.Add(cell.AddComponent<Cell>());
        }
        inventory.SetActive(false);

        var container = Ui("HelpContainer", u, 0, 0, 480, 800);
        // With blocksRaycasts off, taps pass through the help container to the level and the UI
        // beneath it.
        container.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
        hm.helpContainer = container;

        // The help balloon ("Master") and the tutorial message.
        var master = Ui("Master", u, 0, -230, 440, 110).gameObject;
        var mc = master.AddComponent<Master>();
        mc.balloonImage = Img("Balloon", master.transform, 0, 0, 440, 110, Color.white);
        mc.viewImage = Img("View", master.transform, -180, 0, 60, 90, Color.white);
        mc.helpLabel = Label("Label", master.transform, 30, 0, 340, 100);
        Btn("CloseButton", master.transform, 200, 35, 40, 40, "X", mc.Hide);

        var tutorial = Ui("Tutorial", u, 0, -150, 440, 200).gameObject;
        var tc = tutorial.AddComponent<TutorialController>();
        var message = Ui("Message", tutorial.transform, 0, 0, 440, 200).gameObject;
        tc.contentGroup = message.AddComponent<CanvasGroup>();
        Img("Panel", message.transform, 0, 0, 440, 200, Color.white);
        tc.message = Label("Text", message.transform, 0, 30, 420, 120);
        // The continue button is built with an empty caption. Caption hands its Text to the
        // controller so the wording can be set later.
        tc.continueButton = Caption(Btn("ContinueButton", message.transform, 0, -65, 200, 50, "", tc.HideMessage));
        message.SetActive(false);

        // The password keyboard, above the level, the inventory and the tutorial: its wrapper undoes the UI scale, so
        // the keyboard sits off screen at x -5 (world units) and half size until KeyboardController.Show.
        var wrapper = Ui("KeyboardWrapper", u, 0, 0, 0, 0);
        // A scale of 100 cancels the canvas's 0.01, so the keyboard's position (-5, -1.6) is read
        // in world units.
        wrapper.localScale = new Vector3(100, 100, 100);
        var kc = wrapper.gameObject.AddComponent<KeyboardController>();
        Keyboard = Obj("Keyboard", wrapper, -5, -1.6f);
        Keyboard.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        kc.keyboard = Keyboard.transform;
        var panel = Ui("Panel", Keyboard.transform, 0, 0, 400, 300);
        // The panel scales back down by 0.01 so its children are laid out in pixels again.
        // Combined with the keyboard's 0.5, the panel appears at half its 400 x 300 size.
        panel.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        kc.passwordText = Label("Password", panel, 0, 140, 380, 60);
        // Twelve keys fill a 4 x 3 grid in string order. i % 4 picks the column (x -150, -50, 50,
        // 150) and i / 4 picks the row (y 75, 0, -75). For example, "9" (i 8) lands at (-150, -75)
        // and "x" (i 11) at (150, -75).
        const string keys = "123456789c0x";
        for (int i = 0; i < keys.Length; i++)
        {
            var k = Img("Key" + keys[i], panel, -150 + 100 * (i % 4), 75 - 75 * (i / 4), 90, 70, Color.white);
            Label("Text", k.transform, 0, 0, 90, 70, keys[i].ToString());
            var kb = k.gameObject.AddComponent<KeyboardButton>();
            kb.character = keys[i].ToString();
            kb.controller = kc;
        }

        // The main menu (the paths GameManager.Awake finds), with the levels dialog inside it: over the level's UI, which
        // ShowMainMenu leaves as it is (a tutorial message, the balloon), under the black hover of its fade.
        var menu = Img("MainMenu", u, 0, 0, 480, 800, new Color(0.2f, 0.2f, 0.3f)).transform;
        var android = Ui("MenuAndroid", menu, 0, 0, 300, 300);
        Btn("ContinueButton", android, 0, 100, 260, 70, "", gm.ContinueGame);
        // Listeners run in the order they were added: the dialog is activated first, then
        // UpdateLevelButtons runs on buttons that are already active.
        Btn("LevelsButton", android, 0, 0, 260, 70, "", () => LevelsDialog.SetActive(true), gm.UpdateLevelButtons);
        Btn("QuitButton", android, 0, -100, 260, 70, "", Application.Quit);
        Btn("OkButton", menu, -120, -320, 80, 80, "OK", gm.OpenOK);
        Btn("VkButton", menu, 0, -320, 80, 80, "VK", gm.OpenVK);
        Btn("FbButton", menu, 120, -320, 80, 80, "FB", gm.OpenFB);
        LevelsDialog = Img("LevelsDialog", menu, 0, 0, 480, 800, new Color(0.2f, 0.2f, 0.3f)).gameObject;
        gm.levelsDialogTitleText = Label("Title", LevelsDialog.transform, 0, 340, 400, 60, "@Levels");
        Btn("CloseButton", LevelsDialog.transform, 0, -340, 200, 60, "@Close", () => LevelsDialog.SetActive(false));
        // One hundred buttons form a 10 x 10 grid with a 44-pixel pitch. Id 1 is at (-198, 198),
        // id 10 at (198, 198), id 11 at (-198, 154) and id 100 at (198, -198). Names are padded to
        // three digits: Level001 through Level100.
        for (int id = 1; id <= 100; id++)
        {
            var b = Img(string.Format("Level{0:D3}", id), LevelsDialog.transform, -198 + 44 * ((id - 1) % 10), 198 - 44 * ((id - 1) / 10), 40, 40, Color.white);
            b.gameObject.tag = "LevelButton";
            var lb = b.gameObject.AddComponent<LevelButton>();
            lb.levelID = id;
            lb.numberText = Label("Text", b.transform, 0, 0, 40, 40);
            lb.closedView = Img("Closed", b.transform, 0, 0, 40, 40, new Color(0, 0, 0, 0.5f)).gameObject;
            lb.completedView = Img("Completed", b.transform, 14, -14, 12, 12, Color.green).gameObject;
            // Only the button's own Image catches raycasts, so a tap on the lock or the completed
            // mark still reaches the LevelButton.
            lb.closedView.GetComponent<Image>().raycastTarget = lb.completedView.GetComponent<Image>().raycastTarget = false;
        }
        LevelsDialog.SetActive(false);

        // The hover is a later sibling than the menu, so it covers the menu once its alpha rises.
        gm.blackHoverCanvasGroup = Hover("BlackHover", u);

        // The dialogs, shown by sliding from local y 800 to 100 over the black hover.
        var pause = Dialog("PauseDialog", u);
        gm.pauseDialog = pause.gameObject;
        gm.pauseDialogTitleText = Label("Title", pause, 0, 250, 400, 60);
        gm.pauseDialogContinueText = Caption(Btn("ContinueButton", pause, 0, 170, 300, 60, "", gm.HidePauseDialog));
        // Skip first hides the pause dialog, then opens the rewarded confirmation. Restart and
        // Menu also hide the pause dialog before they act.
        gm.pauseDialogSkipText = Caption(Btn("SkipButton", pause, 0, 100, 300, 60, "", gm.HidePauseDialog, gm.ShowRewardedConfirmDialog));
        gm.pauseDialogRestartText = Caption(Btn("RestartButton", pause, 0, 30, 300, 60, "", gm.HidePauseDialog, gm.RestartLevel));
        gm.pauseDialogMenuText = Caption(Btn("MenuButton", pause, 0, -40, 300, 60, "", gm.HidePauseDialog, gm.ShowMainMenu));
        gm.pauseDialogSoundsText = Label("SoundsLabel", pause, -90, -120, 200, 50);
        Btn("SoundOnButton", pause, 60, -120, 70, 50, "on", () => gm.SetSound(GameManager.AUDIO_STATE_ON));
        Btn("SoundOffButton", pause, 140, -120, 70, 50, "off", () => gm.SetSound(GameManager.AUDIO_STATE_OFF));
        gm.pauseDialogMusicText = Label("MusicLabel", pause, -90, -180, 200, 50);
        // After a music button sets the state, UpdateAudio runs as the second listener.
        Btn("MusicOnButton", pause, 60, -180, 70, 50, "on", () => gm.SetMusic(GameManager.AUDIO_STATE_ON), gm.UpdateAudio);
        Btn("MusicOffButton", pause, 140, -180, 70, 50, "off", () => gm.SetMusic(GameManager.AUDIO_STATE_OFF), gm.UpdateAudio);
        Btn("LanguageButton", pause, 0, -250, 200, 50, "@Language", gm.ChangeLanguage);

        var helpDialog = Dialog("HelpDialog", u);
        gm.helpDialog = helpDialog.gameObject;
        gm.helpDialogTitleText = Label("Title", helpDialog, 0, 250, 400, 60);
        gm.helpDialogHintText = Label("Hint", helpDialog, 0, 150, 400, 120);
        var content = gm.helpContentGroup = Ui("Content", helpDialog, 0, 0, 400, 160);
        // The three tabs share the content rect at the same position. GameManager receives all
        // three to choose which one shows.
        gm.tabAds = Ui("TabAds", content, 0, 0, 400, 160);
        Btn("WatchVideoButton", gm.tabAds, 0, 0, 300, 60, "@Help.Watch", gm.HideHelpDialog, gm.RestartLevelInHelpMode);
        gm.tabNoAds = Ui("TabNoAds", content, 0, 0, 400, 160);
        Label("Text", gm.tabNoAds, 0, 0, 400, 100, "@Help.NoAds");
        gm.tabNoHelp = Ui("TabNoHelp", content, 0, 0, 400, 160);
        Label("Text", gm.tabNoHelp, 0, 0, 400, 100, "@Help.NoHelp");
        gm.helpDialogContinueText = Caption(Btn("ContinueButton", helpDialog, 0, -200, 300, 60, "", gm.HideHelpDialog));

        var rate = Dialog("RateDialog", u);
        gm.rateUsDialog = rate.gameObject;
        Label("Title", rate, 0, 250, 400, 60, "@Rate.Title");
        Label("Text", rate, 0, 130, 400, 150, "@Rate.Text");
        Btn("RateButton", rate, 0, -50, 300, 60, "@Rate.Now", gm.RateTheGame, gm.HideRateDialog);
        Btn("LaterButton", rate, 0, -130, 300, 60, "@Rate.Later", gm.RateLater, gm.HideRateDialog);

        var rewarded = Dialog("RewardedDialog", u);
        gm.rewardedDialog = rewarded.gameObject;
        Label("Text", rewarded, 0, 150, 400, 150, "@Skip.Text");
        Btn("YesButton", rewarded, 0, -50, 300, 60, "@Skip.Yes", gm.HideRewardedConfirmDialog, gm.SkipLevel);
        Btn("NoButton", rewarded, 0, -130, 300, 60, "@Skip.No", gm.HideRewardedConfirmDialog);

        var last = Dialog("LastLevelDialog", u);
        gm.lastLevelDialog = last.gameObject;
        Label("Title", last, 0, 250, 400, 60, "@LastLevel.Title");
        Label("Text", last, 0, 130, 400, 150, "@LastLevel.Text");
        Btn("CloseButton", last, 0, -130, 300, 60, "@Close", gm.HideLastDialog);

        // The privacy dialog; its controller and PrivacySync sit on an active object (PrivacySync runs a coroutine).
        var privacy = Ui("Privacy", u, 0, 0, 480, 800).gameObject;
        var pc = privacy.AddComponent<PrivacyPolicyDialogController>();
        pc.privacySync = Privacy = privacy.AddComponent<PrivacySync>();
        // When no URL is given, PrivacySync keeps its own serialized address.
        if (privacyUrl != null)
        {
            Set(Privacy, "URL", privacyUrl);
        }
        // _privacyDialogController is private, so it is set through reflection.
        Set(gm, "_privacyDialogController", pc);
        var dialog = gm.privacyPolicyDialog = pc.dialog = Img("Dialog", privacy.transform, 0, 0, 480, 800, new Color(0.2f, 0.2f, 0.3f)).gameObject;
        Label("Title", dialog.transform, 0, 300, 400, 60, "@Privacy.Title");
        Label("Text", dialog.transform, 0, 150, 400, 250, "@Privacy.Text");
        Btn("AcceptButton", dialog.transform, 0, -100, 300, 60, "@Privacy.Accept", pc.Accept);
        Btn("ReadButton", dialog.transform, 0, -180, 300, 60, "@Privacy.Read", gm.OpenPrivacyPolicy);
        dialog.SetActive(false);

        // This hover is the last child of Interface, so it draws over everything, including the
        // privacy dialog. The loading label is its child, and Program's Visible counts it unseen
        // while the group's alpha is 0.
        var between = gm.blackHoverBetweenLevelsCanvasGroup = Hover("BlackHoverBetweenLevels", u);
        gm.loadingText = Label("Loading", between.transform, 0, 0, 300, 60);

        // Program reports show and hide changes in this list's order.
        Dialogs = new List<GameObject> { menu.gameObject, LevelsDialog, inventory, master, message, pause.gameObject,
            helpDialog.gameObject, rate.gameObject, rewarded.gameObject, last.gameObject, dialog, corridor };

        // As a scene load: the roots enter the world (Awake, OnEnable); the Starts run on the first frame.
        corridor.SetActive(false);
        Host.LoadScene(camera, holder, corridor, effects, events, managers, help, ui);
        return gm;
    }

    static void RegisterPrefabs()
    {
        var push = Host.Prefab("PushEffect");
        // The push effect's particles loop, unlike the confetti systems. The prefab is registered
        // under the same name it carries.
        push.AddComponent<ParticleSystem>().loop = true;
        push.AddComponent<PushEffect>();
        Host.RegisterAsset("PushEffect", push);

        // Level 1: a door that fades open when its button is tapped.
        var level = Host.Prefab("Level001");
        var lc = level.AddComponent<LevelController>();
        // Id 1 matches the prefab's name Level001 and its asset path Levels/Level001.
        lc.id = 1;
        lc.door = Art("Door", level.transform, 0, 0, 2, 3);
        lc.door.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        var button = Art("Button", level.transform, 1.6f, 0, 0.4f, 0.4f).gameObject;
        // The button sits at z -1, nearer the camera than the door. Its collider spans x 1.4 to
        // 1.8 and stays clear of the door's, which ends at x 1.0.
        button.transform.localPosition = new Vector3(1.6f, 0, -1);
        button.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        button.AddComponent<Level001Button>();
        // Its hint (help mode): one frame, a pointer tapping the button (world (1.6, 1) is (160, 100) in the UI).
        var help = Host.Prefab("Level001Help");
        lc.helpController = help.AddComponent<HelpController>();
        var frame = Ui("Frame", help.transform, 0, 0, 0, 0).gameObject.AddComponent<HelpFrame>();
        // With a single touch point, that point is both first and last. ExtendedInputModule marks
        // drag switches only for frames with more than one point, so this frame advances through a
        // release on the point.
        frame.touchPoints = new Transform[] { Ui("Point", frame.transform, 160, 100, 0, 0) };
        frame.view = (RectTransform)Img("Pointer", frame.transform, 0, 0, 40, 40, Color.white).transform;
        frame.enableDragAnimation = true;
        Host.RegisterAsset("Levels/Level001", level);
    }

    // A scene root, kept out of the world until Host.LoadScene.
    static GameObject Root(string name, float x = 0, float y = 0, float z = 0)
    {
        var go = Host.Prefab(name);
        // Position is set in world space because a root has no parent.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Obj(string name, Transform parent, float x, float y, float z = 0)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps the local values unadjusted, so the next line places
        // the object relative to its parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // An inspector value of a private [SerializeField] field.
    static void Set(object target, string field, object value)
    {
        // GetField returns null unless the name is a non-public instance field declared on the
        // runtime type; private fields of base classes are not found. In that case SetValue
        // throws.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    static SpriteRenderer Art(string name, Transform parent, float x, float y, float w, float h)
    {
        var sr = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
        // Width and height are in world units and the texture is 100 pixels per unit. A 2 x 3 door
        // becomes a 200 x 300 texture and, with its centred pivot, a sprite exactly 2 x 3 units
        // around its position.
        sr.sprite = Sprite.Create(new Texture2D((int)(w * 100), (int)(h * 100)), new Rect(0, 0, w * 100, h * 100), new Vector2(0.5f, 0.5f), 100);
        return sr;
    }

    static ParticleSystem Particles(string name, Transform parent, float x)
    {
        var ps = Obj(name, parent, x, 0).AddComponent<ParticleSystem>();
        ps.loop = false;
        ps.playOnAwake = false;
        return ps;
    }

    static RectTransform Ui(string name, Transform parent, float x, float y, float w, float h)
    {
        // Creating the object with typeof(RectTransform) makes the cast hold. A new
        // RectTransform's anchors are centred, so (x, y) is a pixel offset from the parent's
        // centre.
        var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rt.SetParent(parent, false);
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    static Image Img(string name, Transform parent, float x, float y, float w, float h, Color color)
    {
        var image = Ui(name, parent, x, y, w, h).gameObject.AddComponent<Image>();
        image.color = color;
        return image;
    }

    static Text Label(string name, Transform parent, float x, float y, float w, float h, string text = "")
    {
        var label = Ui(name, parent, x, y, w, h).gameObject.AddComponent<Text>();
        // Labels never take raycasts, so a tap on a button's caption lands on the button's Image.
        label.raycastTarget = false;
        // "@Levels" becomes a MultilangLabel with key "Levels", and the Text is left empty for
        // that component. Any other string is shown as it is.
        if (text.StartsWith("@"))
        {
            label.gameObject.AddComponent<MultilangLabel>().key = text.Substring(1);
        }
        else
        {
            label.text = text;
        }
        return label;
    }

    static Text Caption(Component button)
    {
        // Passing true for includeInactive lets Caption find the Text even when the button is
        // inactive, as it is inside hidden dialogs.
        return button.GetComponentInChildren<Text>(true);
    }

    // A button with an Image as its raycast graphic and a "Text" label; its clicks call the actions in order.
    static Button Btn(string name, Transform parent, float x, float y, float w, float h, string text, params UnityAction[] onClick)
    {
        // The white Image under the Button is the graphic that receives taps. The caption label is
        // added after the listeners.
        var button = Img(name, parent, x, y, w, h, Color.white).gameObject.AddComponent<Button>();
        foreach (var action in onClick)
        {
            button.onClick.AddListener(action);
        }
        Label("Text", button.transform, 0, 0, w, h, text);
        return button;
    }

    static RectTransform Dialog(string name, Transform parent)
    {
        // At y 800, a full UI height above centre, the dialog starts off screen and inactive.
        var dialog = Img(name, parent, 0, 800, 440, 600, new Color(0.3f, 0.3f, 0.4f)).transform as RectTransform;
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    static CanvasGroup Hover(string name, Transform parent)
    {
        // The hover is full-screen black but starts at alpha 0 and lets taps through, so it is
        // invisible and inert until its alpha is raised.
        var group = Img(name, parent, 0, 0, 480, 800, Color.black).gameObject.AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.blocksRaycasts = false;
        return group;
    }
}
