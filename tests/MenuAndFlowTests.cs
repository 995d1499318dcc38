/*
 * Drives the whole game from the main scene. Each test builds a fresh world with Start, registers
 * simple rooms with Room, then clicks interface objects found under /Interface. It checks labels,
 * level states saved in PlayerPrefs, the current level and the clips played. Room makes a level
 * prefab whose Open button calls OpenRoom, so completing a level takes one tap, and registers it
 * under the Levels path the game loads by id. Passing a prefs folder from Temp to two Start calls
 * keeps saved settings across them, which plays the part of a restart.
 */
using System;
using System.IO;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu, the level flow and the dialogs, played through the main scene's buttons.
public class MenuAndFlowTests : Fixture
{
    const string Continue = "MainMenu/MenuAndroid/ContinueButton";
    const string Pause = "Inventory/PauseButton";

    // A clean world on a phone with this language and screen; the privacy policy accepted if asked.
    void Start(SystemLanguage lang = SystemLanguage.English, string prefs = null, int w = 480, int h = 800)
    {
        Host.NewWorld(prefs);
        // The language and screen size are set before the scene is built, so boot-time choices see
        // them.
        Application.systemLanguage = lang;
        Screen.width = w;
        Screen.height = h;
        Game = MainScene.Build("http://127.0.0.1:9/");
        Host.Frames(3);
        if (UI("Privacy/Dialog").activeSelf) Click("Privacy/Dialog/AcceptButton", 0.1f);
    }

    // A plain room: the door and an "Open" button wired to OpenRoom.
    static GameObject Room(int id)
    {
        // D3 pads the id, so 3 gives "Level003" and 100 gives "Level100".
        GameObject root = Host.Prefab(string.Format("Level{0:D3}", id));
        LevelController lc = root.AddComponent<LevelController>();
        lc.door = Art("Door", root, 0, 0, 2, 3);
        // The door sits at z 5, behind the room's other objects.
        lc.door.transform.localPosition = new Vector3(0, 0, 5);
        Add<Button>("Open", root, 1.6f, 0, 0.4f, 0.4f).onClick.AddListener(lc.OpenRoom);
        // Registering at "Levels/Level003" and the like lets LoadLevel and the menu find the room
        // by id.
        Host.RegisterAsset(string.Format("Levels/Level{0:D3}", id), root);
        return root;
    }

    /// <summary>
    /// Transform.Find also reaches inactive children, which GameObject.Find skips, so dialogs can
    /// be checked while hidden.
    /// </summary>
    static GameObject UI(string path) { return GameObject.Find("/Interface").transform.Find(path).gameObject; }

    static string Text(string path) { return UI(path).GetComponent<Text>().text; }

    /// <summary>
    /// The default 0.6 s wait covers dialog fades; callers pass longer waits where a level loads.
    /// </summary>
    static void Click(string path, float wait = 0.6f)
    {
        Host.Tap(UI(path));
        Host.Seconds(wait);
    }

    static string Temp()
    {
        // Each call makes a new folder named by a 32-digit GUID, so runs share saved prefs only
        // when a test passes the same path to Start twice.
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    /// <summary>
    /// 0 means no level is loaded, as on the main menu.
    /// </summary>
    int Current { get { return Game.GetCurrentLevel() == null ? 0 : Game.GetCurrentLevel().id; } }

    /// <summary>
    /// Reads a level's saved state, for example under key LEVEL004_STATE, for comparison with
    /// LevelButton's STATE_ constants.
    /// </summary>
    static int State(int id) { return PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE", id)); }

    void Open()
    {
        // Levels entered through menu clicks were not loaded by Load, so the fixture's Level is
        // pointed at the current room before the Open tap and the assertion.
        Level = Game.GetCurrentLevel();
        Tap("Open");
        AssertOpened();
    }

    /// <summary>
    /// Russian, Belarusian and Ukrainian systems all get Russian labels, while German gets English.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.Russian, "Новая игра", "Уровни")]
    [InlineData(SystemLanguage.Belarusian, "Новая игра", "Уровни")]
    [InlineData(SystemLanguage.Ukrainian, "Новая игра", "Уровни")]
    [InlineData(SystemLanguage.German, "New game", "Levels")]
    public void BootShowsMenuInSystemLanguage(SystemLanguage lang, string newGame, string levels)
    {
        Start(lang);
        Assert.True(UI("MainMenu").activeInHierarchy);
        Assert.Equal(newGame, Text(Continue + "/Text"));
        Assert.Equal(levels, Text("MainMenu/MenuAndroid/LevelsButton/Text"));
        // Level 1 is opened on first boot.
        Assert.Equal(LevelButton.STATE_OPENED, State(1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NewGameThenContinueLoadsHighestLevel()
    {
        Start();
        Room(1);
        Room(2);
        // On a fresh game the Continue button reads New game and loads level 1.
        Click(Continue, 1.5f);
        Assert.Equal(1, Current);
        Open();
        Click(Pause);
        Click("PauseDialog/MenuButton", 1);
        // After level 1 is completed, the same button reads Continue and loads the next level, 2.
        Assert.Equal("Continue", Text(Continue + "/Text"));
        Click(Continue, 1.5f);
        Assert.Equal(2, Current);
    }

    [Fact]
    public void ContinueReachesLevel100()
    {
        Start();
        Room(99);
        Room(100);
        // Level 99 is loaded directly, skipping the menu, yet Continue after completing it must
        // still land on 100.
        Load(99);
        Open();
        Click(Pause);
        Click("PauseDialog/MenuButton", 1);
        Click(Continue, 1.5f);
        Assert.Equal(100, Current);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelsDialogShowsStatesAndLoadsOpenedLevels()
    {
        Start();
        Room(1);
        Room(2);
        Click("MainMenu/MenuAndroid/LevelsButton");
        // On a fresh save, level 1 is open and level 2 is closed.
        Assert.False(UI("MainMenu/LevelsDialog/Level001/Closed").activeSelf);
        Assert.True(UI("MainMenu/LevelsDialog/Level002/Closed").activeSelf);
        // A closed level's button loads nothing, so no level is current.
        Click("MainMenu/LevelsDialog/Level002", 1.5f);
        Assert.Equal(0, Current);
        Click("MainMenu/LevelsDialog/Level001", 1.5f);
        Assert.Equal(1, Current);
        Open();
        // Completing level 1 marks it completed and opens level 2 in the dialog.
        Assert.True(UI("MainMenu/LevelsDialog/Level001/Completed").activeSelf);
        Assert.False(UI("MainMenu/LevelsDialog/Level002/Closed").activeSelf);
        Click(Pause);
        Click("PauseDialog/MenuButton", 1);
        Click("MainMenu/LevelsDialog/Level002", 1.5f);
        Assert.Equal(2, Current);
        Click("MainMenu/LevelsDialog/CloseButton");
    }

    [Fact]
    public void OpenRoomCompletesLevelAndCorridorLoadsNext()
    {
        Start();
        Room(3);
        Room(4);
        Load(3);
        // Half a second in, the door is mid-fade and the corridor is shown, but level 4 is not yet
        // opened.
        Tap("Open", 0.5f);
        Assert.True(Game.corridor.activeSelf);
        Assert.InRange(Level.door.color.a, 0.1f, 0.9f);
        Assert.Equal(LevelButton.STATE_CLOSED, State(4));
        Wait(0.7f);
        // After 1.2 s in all, every completion particle system is playing, Applauds is the last
        // clip and level 3 is saved as completed.
        Assert.True(Game.completeLevelSystems.All(p => p.isPlaying));
        Assert.Equal("Applauds", AudioSource.PlayedClips.Last());
        AssertOpened();
        Assert.Equal(LevelButton.STATE_COMPLETED, State(3));
        // Tapping the corridor loads level 4 and hides the corridor.
        Host.Tap(Game.corridor);
        Wait(1.5f);
        Assert.Equal(4, Current);
        Assert.False(Game.corridor.activeSelf);
    }

    [Fact]
    public void Level100CorridorPlaysClosingSceneThenMenu()
    {
        Start();
        Room(100);
        Load(100);
        Tap("Open");
        AssertOpened();
        // On level 100 the corridor shows Braam in place of the arrow.
        Assert.True(Game.corridor.transform.Find("Braam").gameObject.activeSelf);
        Assert.False(Game.corridor.transform.Find("Arrow").gameObject.activeSelf);
        Host.Tap(Game.corridor);
        // Two seconds after the tap the closing message is not up yet; at 3.5 s it is.
        Wait(2);
        Assert.False(UI("Tutorial/Message").activeSelf);
        Wait(1.5f);
        Assert.Equal("You have opened every door. Thank you for playing!", Text("Tutorial/Message/Text"));
        Click("Tutorial/Message/ContinueButton", 1.2f);
        Assert.True(UI("MainMenu").activeSelf);
        // The closing message's Continue leaves no level loaded.
        Assert.Equal(0, Current);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseContinuesRestartsAndReturnsToMenu()
    {
        Start();
        Room(3);
        LevelController first = Load(3);
        Click(Pause);
        Assert.True(UI("PauseDialog").activeSelf);
        Click("PauseDialog/ContinueButton");
        Assert.False(UI("PauseDialog").activeSelf);
        Click(Pause);
        Click("PauseDialog/RestartButton", 1.5f);
        // Unity's overloaded == reports a destroyed component as null, so this shows Restart
        // replaced the level rather than reusing it.
        Assert.True(first == null);
        Assert.Equal(3, Current);
        Click(Pause);
        Click("PauseDialog/MenuButton", 1);
        Assert.True(UI("MainMenu").activeSelf);
        // Returning to the menu hides the inventory bar and unloads the level.
        Assert.False(UI("Inventory").activeSelf);
        Assert.Equal(0, Current);
        // Menu while level 1's tutorial message is open: the message stays, under the menu, whose Exit answers.
        Game.LoadLevel(1);
        Host.Seconds(1.5f);
        Click(Pause);
        Click("PauseDialog/MenuButton", 1);
        Assert.True(UI("Tutorial/Message").activeSelf);
        // Quitting from the menu stops the host even with the tutorial message still open.
        Click("MainMenu/MenuAndroid/QuitButton");
        Assert.False(Host.Running);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SoundAndMusicSwitchAtOnceAndSurviveRestart()
    {
        string prefs = Temp();
        Start(prefs: prefs);
        Room(3);
        Load(3);
        Click(Pause);
        Click("PauseDialog/SoundOffButton");
        Click("PauseDialog/MusicOffButton");
        // Music off mutes the environment source at once, without leaving the dialog.
        Assert.True(AudioManager.Instance.environmentAudioSource.mute);
        int played = AudioSource.PlayedClips.Count;
        Click("PauseDialog/ContinueButton");
        // With sound off, the Continue click adds no clip.
        Assert.Equal(played, AudioSource.PlayedClips.Count);
        // The second Start uses the same prefs folder, so both settings must come back from disk.
        Start(prefs: prefs);
        Assert.True(AudioManager.Instance.environmentAudioSource.mute);
        played = AudioSource.PlayedClips.Count;
        Click(Continue, 1.5f);
        Assert.Equal(played, AudioSource.PlayedClips.Count);
        Click(Pause);
        Click("PauseDialog/SoundOnButton");
        Click("PauseDialog/MusicOnButton");
        Assert.False(AudioManager.Instance.environmentAudioSource.mute);
        Click("PauseDialog/ContinueButton");
        // With sound back on, the Continue click plays Tap.
        Assert.Equal("Tap", AudioSource.PlayedClips.Last());
    }

    [Fact]
    public void LanguageButtonSwitchesLabelsAndKeepsChoice()
    {
        string prefs = Temp();
        Start(prefs: prefs);
        Room(3);
        Load(3);
        Click(Pause);
        Click("PauseDialog/LanguageButton");
        // One tap switches both the open pause dialog and the menu behind it to Russian at once.
        Assert.Equal("Пауза", Text("PauseDialog/Title"));
        Assert.Equal("Русский", Text("PauseDialog/LanguageButton/Text"));
        Assert.Equal("Новая игра", Text(Continue + "/Text"));
        // The choice is read back from the same prefs on the next start.
        Start(prefs: prefs);
        Assert.Equal("Новая игра", Text(Continue + "/Text"));
        Assert.Equal("Уровни", Text("MainMenu/MenuAndroid/LevelsButton/Text"));
        Room(3);
        Load(3);
        Click(Pause);
        // A second tap switches back to English.
        Click("PauseDialog/LanguageButton");
        Assert.Equal("Pause", Text("PauseDialog/Title"));
        Assert.Equal("English", Text("PauseDialog/LanguageButton/Text"));
    }

    [Fact]
    public void RateNowOpensStoreAndNeverAsksAgain()
    {
        Start();
        Room(24);
        Load(24);
        // Loading level 24 brings up the rate dialog.
        Assert.True(UI("RateDialog").activeSelf);
        Click("RateDialog/RateButton");
        Assert.False(UI("RateDialog").activeSelf);
        // Rating opens exactly one URL, a store link.
        Assert.StartsWith("market://", Application.OpenedUrls.Single());
        Click(Pause);
        Click("PauseDialog/RestartButton", 1.5f);
        // After rating, restarting the same level does not ask again.
        Assert.False(UI("RateDialog").activeSelf);
    }

    // That the dialog waits while help shows is checked in HelpModeTests.
    [Fact]
    public void RateLaterAsksTenLevelsOn()
    {
        Start();
        Room(24);
        Room(34);
        Load(24);
        Click("RateDialog/LaterButton");
        Assert.False(UI("RateDialog").activeSelf);
        // After Later on level 24, the dialog comes back at level 34, ten levels on.
        Load(34);
        Assert.True(UI("RateDialog").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SkipAsksForVideoOpensNextLevelAndShowsLastDialogOn100()
    {
        Start();
        Room(99);
        Room(100);
        Load(99);
        Click(Pause);
        Click("PauseDialog/SkipButton");
        // Skip asks first through the rewarded-video dialog.
        Assert.True(UI("RewardedDialog").activeSelf);
        Click("RewardedDialog/YesButton", 2.5f);
        Assert.Equal(100, Current);
        // Skipping opens level 100 but does not complete 99, whose state stays closed.
        Assert.Equal(LevelButton.STATE_OPENED, State(100));
        Assert.Equal(LevelButton.STATE_CLOSED, State(99));
        Click(Pause);
        Click("PauseDialog/SkipButton");
        Click("RewardedDialog/YesButton");
        // Level 100 has nothing to skip to, so the last-level dialog appears and the level stays
        // current.
        Assert.True(UI("LastLevelDialog").activeSelf);
        Click("LastLevelDialog/CloseButton");
        Assert.False(UI("LastLevelDialog").activeSelf);
        Assert.Equal(100, Current);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(1, typeof(Level001Button), "Intro00", "Intro01")]
    [InlineData(2, typeof(Level002Door), "Intro02", "Intro03")]
    [InlineData(3, typeof(Level003Box), "Intro04")]
    [InlineData(4, typeof(Level004Box), "Intro05")]
    [InlineData(5, typeof(Level005Fridge), "Intro06")]
    [InlineData(6, typeof(Level006Keyboard), "Intro07")]
    [InlineData(7, typeof(Level007Button), "Intro08")]
    public void TutorialMessagesShowAndChain(int id, Type script, params string[] keys)
    {
        Start();
        // Each tutorial level gets its script object, with an AudioSource, added to the room
        // before loading.
        Obj("Script", Room(id), -1.6f, -2, script, typeof(AudioSource));
        Game.LoadLevel(id);
        Wait(1.5f);
        // Each key's message is shown in turn, and Continue moves on to the next one.
        foreach (string key in keys)
        {
            Assert.Equal(LanguageManager.Instance.GetTextValue("Tutorial." + key), Text("Tutorial/Message/Text"));
            Click("Tutorial/Message/ContinueButton", 0.5f);
        }
        // After the last key, no message remains.
        Assert.False(UI("Tutorial/Message").activeSelf);
        Assert.Empty(Host.Errors);
    }

    // A double tap on Continue runs the hide callback once; a message shown while the last one fades out keeps its own.
    [Fact]
    public void TutorialCallbackRunsOnceForItsOwnMessage()
    {
        Start();
        Room(3);
        Load(3);
        int first = 0, second = 0;
        TutorialController.Instance.ShowMessage("Tutorial.Intro00", () => first++);
        Wait(0.5f);
        // Two taps 0.1 s apart on Continue; the counter shows the callback ran only once.
        Host.Tap(UI("Tutorial/Message/ContinueButton"));
        Wait(0.1f);
        Click("Tutorial/Message/ContinueButton");
        Assert.Equal(1, first);
        TutorialController.Instance.ShowMessage("Tutorial.Intro00", () => first++);
        // Hiding, then showing Intro01 within 0.1 s, runs the first message's callback but not the
        // new one's, and the message stays up.
        TutorialController.Instance.HideMessage();
        Wait(0.1f);
        TutorialController.Instance.ShowMessage("Tutorial.Intro01", () => second++);
        Wait(0.5f);
        Assert.Equal(2, first);
        Assert.Equal(0, second);
        Assert.True(UI("Tutorial/Message").activeSelf);
    }

    [Fact]
    public void MasterBalloonShowsHelpAndFadesOnClose()
    {
        Start();
        GameObject root = Room(5);
        // helpID "Help.NoHelp" gives the master's label its no-hint text.
        Obj("Master", root, 0, 0, typeof(LevelMasterController)).GetComponent<LevelMasterController>().helpID = "Help.NoHelp";
        Add<LastLevel>("Ball", root, -1.6f, 0, 0.4f, 0.4f);
        Room(6);
        Load(5);
        Assert.True(UI("Master").activeSelf);
        Assert.Equal("This level has no hint.", Text("Master/Label"));
        // Half a second after Close the balloon is partly faded, and 0.6 s more hides the master.
        Click("Master/CloseButton", 0.5f);
        Assert.InRange(UI("Master/Balloon").GetComponent<Image>().color.a, 0.1f, 0.9f);
        Wait(0.6f);
        Assert.False(UI("Master").activeSelf);
        // Tapping the LastLevel ball shows the master again at full opacity with the last-room
        // text.
        Tap("Ball");
        Assert.True(UI("Master").activeSelf);
        Assert.Equal(1, UI("Master/Balloon").GetComponent<Image>().color.a);
        Assert.StartsWith("The last room.", Text("Master/Label"));
        Tap("Open");
        // Leaving through the corridor hides the master.
        Host.Tap(Game.corridor);
        Assert.False(UI("Master").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // The scene is started without the Start helper, so the privacy dialog stays up for its
        // Read button.
        MainScene.Start(null, "http://127.0.0.1:9/");
        Click("Privacy/Dialog/ReadButton");
        Click("Privacy/Dialog/AcceptButton");
        Click("MainMenu/OkButton");
        Click("MainMenu/VkButton");
        Click("MainMenu/FbButton");
        // The policy, then each network's own address.
        Assert.Equal(4, Application.OpenedUrls.Distinct().Count());
        // Index 0 is the policy opened by Read; 1 to 3 follow the three network buttons in click
        // order.
        Assert.Contains("ok.ru/", Application.OpenedUrls[1]);
        Assert.Contains("vk.com/", Application.OpenedUrls[2]);
        Assert.Contains("facebook.com/", Application.OpenedUrls[3]);
    }

    [Fact]
    public void SpaceKeyWritesScreenshot()
    {
        Start();
        // Files already present are set aside so that only the new capture is picked.
        string[] before = Directory.Exists("Screenshots") ? Directory.GetFiles("Screenshots") : new string[0];
        // A space key press must write exactly one new Screenshot*.png, or Single below fails;
        // that file is then deleted.
        Host.Key("space");
        // The file's bytes are the stand-in's blank capture: only its being written is the game's.
        File.Delete(Directory.GetFiles("Screenshots", "Screenshot*.png").Except(before).Single());
    }

    [Theory]
    [InlineData(480, 1000, true, 0.4167f, 0.2279f)]
    [InlineData(600, 800, false, 0.3681f, 0.25f)]
    public void StretchCameraShowsBarsAndFitsProjection(int w, int h, bool tall, float m00, float m11)
    {
        // At 480 × 1000 (width 0.48 of height) the top and bottom bars show; at 600 × 800 (0.75)
        // the side bars show instead.
        Start(w: w, h: h);
        Transform cam = Camera.main.transform;
        Assert.Equal(tall, cam.Find("HoverTop").gameObject.activeSelf && cam.Find("HoverBottom").gameObject.activeSelf);
        Assert.Equal(!tall, cam.Find("HoverLeft").gameObject.activeSelf && cam.Find("HoverRight").gameObject.activeSelf);
        Assert.Equal(m00, Camera.main.projectionMatrix.m00, 3);
        Assert.Equal(m11, Camera.main.projectionMatrix.m11, 3);
    }

    [Fact]
    public void SoundsPlayByNameAndFromAnimationEvents()
    {
        Start();
        AnimationPlaySound a = Obj("Anim", Room(3), -1.6f, -2, typeof(AnimationPlaySound)).GetComponent<AnimationPlaySound>();
        // The clips are set on the prefab, and loading copies them to the room's instance.
        a.sound00 = Resources.Load<AudioClip>("Sounds/Bell");
        a.sound01 = Resources.Load<AudioClip>("Sounds/Creak");
        a.sound02 = Resources.Load<AudioClip>("Sounds/Pip");
        Load(3);
        // The count taken before the pause click marks where this test's clips start.
        int played = AudioSource.PlayedClips.Count;
        Click(Pause);
        // The animation's events, called as the Animator would.
        a = Get<AnimationPlaySound>("Anim");
        a.PlaySound00();
        a.PlaySound01();
        a.PlaySound02();
        // The pause click's Tap comes first, then one clip per event, in order.
        Assert.Equal(new[] { "Tap", "Bell", "Creak", "Pip" }, AudioSource.PlayedClips.Skip(played));
        Click("PauseDialog/SoundOffButton");
        // With sound off, neither the SoundOff click nor this event adds a clip.
        a.PlaySound00();
        Assert.Equal(played + 4, AudioSource.PlayedClips.Count);
    }
}
