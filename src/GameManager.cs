/*
 * Central scene controller that moves the player between the main menu, level play and modal
 * dialogs. It stores level progress, language and music choices in PlayerPrefs. A level switch
 * runs in stages: LoadLevel fades a full-screen overlay to black, OnHideComplete destroys the old
 * level and starts the level loader coroutine, and CompleteLevelLoading installs the new level,
 * may play ads, then fades the overlay away. Progress lives in keys of the form LEVELnnn_STATE,
 * and each change is announced through a shared ChangeLevelStateArg event. Every ad call goes
 * through an ad controller that stays null until the privacy agreement callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Belvero.Extensions.Ads.Api;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Values written to the AUDIO_SOUND_STATE and AUDIO_MUSIC_STATE preferences; a missing key
    /// reads as on.
    /// </summary>
    public static int AUDIO_STATE_ON = 0;
    public static int AUDIO_STATE_OFF = 1;

    /// <summary>
    /// Upper bound used by ContinueGame and SkipLevel; key TOTAL_LEVELS + 1 is opened by completing
    /// the last level and marks the game as finished.
    /// </summary>
    public static int TOTAL_LEVELS = 100;

    public InventoryController inventoryController;

    /// <summary>
    /// Set by the first Awake only; a later GameManager leaves the existing Instance in place.
    /// </summary>
    public static GameManager Instance { get; private set; }

    public GameObject sceneHolder;
    public GameObject corridor;
    LevelController currentLevel;
    GameObject currentLevelPrefab;
    public GameObject pauseDialog;
    public GameObject helpDialog;
    public GameObject lastLevelDialog;
    public GameObject rateUsDialog;
    public GameObject rewardedDialog;
    public GameObject privacyPolicyDialog;
    public GameObject achivsNotificationIcon;
    /// <summary>
    /// Dim overlay shared by the menu transition and every dialog; blocksRaycasts is toggled with
    /// it so input behind a dialog is stopped.
    /// </summary>
    public CanvasGroup blackHoverCanvasGroup;
    /// <summary>
    /// Separate overlay used only while one level is swapped for another, so a level switch does
    /// not disturb dialog overlay state.
    /// </summary>
    public CanvasGroup blackHoverBetweenLevelsCanvasGroup;
    public GameObject menu;
    public GameObject inventory;
    public RectTransform helpContentGroup;

    public AudioClip musicMenu;
    public AudioClip musicGame;
    public AudioClip fanfareSound;
    
    public AudioManager audioManager;
    
    /// <summary>
    /// Assigned in Start, so ShowMainMenu depends on Start having run before its fade completes.
    /// </summary>
    private Action onShowMenuHideComplete;
    
    public Text continueButtonText;
    public Text levelsButtonText;
    public Text exitButtonText;
    public Text levelsDialogTitleText;
    public Text pauseDialogTitleText;
    public Text pauseDialogSoundsText;
    public Text pauseDialogMusicText;
    public Text pauseDialogContinueText;
    public Text pauseDialogSkipText;
    public Text pauseDialogRestartText;
    public Text pauseDialogMenuText;
    public Text loadingText;
    public Text helpDialogTitleText;
    public Text helpDialogHintText;
    public Text helpDialogContinueText;

    /// <summary>
    /// Created lazily on first registration and stays null until then; OnChangeLanguage checks for
    /// that.
    /// </summary>
    private List<MultilangLabel> multilanguageLabels;

    private bool isLevelSkipped;
    /// <summary>
    /// Set by RestartLevelInHelpMode and consumed by CompleteLevelLoading once the reloaded level
    /// has a help controller.
    /// </summary>
    bool _isLevelLoadingInHelpMode;

    /// <summary>
    /// -1 means no level has finished its reveal fade yet; it is set in that fade's completion
    /// callback.
    /// </summary>
    private int lastPlayedLevel;
    public ParticleSystem[] completeLevelSystems;

    /// <summary>
    /// One instance reused for every ChangeLevelState event, so each send overwrites levelID from
    /// the previous send.
    /// </summary>
    ChangeLevelStateArg changeLevelStateArg = new ChangeLevelStateArg();
    
    public Font helpTextComponentFont;
    public Color helpTextComponentColor;
    [Header("Help dialog variables")]
    public Transform tabNoAds;
    public Transform tabAds;
    public Transform tabNoHelp;

    /// <summary>
    /// Null until the user accepts the privacy agreement; every use goes through a null check or ?.
    /// so ads are simply skipped before then.
    /// </summary>
    AdController _adController;

    [SerializeField] PrivacyPolicyDialogController _privacyDialogController;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        // These lookups replace any inspector values with objects found by scene path; if a path
        // is absent, Find returns null and the GetComponent call throws.
        menu = GameObject.Find("/Interface/MainMenu");
        continueButtonText = GameObject.Find("/Interface/MainMenu/MenuAndroid/ContinueButton/Text").GetComponent<Text>();
        levelsButtonText = GameObject.Find("/Interface/MainMenu/MenuAndroid/LevelsButton/Text").GetComponent<Text>();
        exitButtonText = GameObject.Find("/Interface/MainMenu/MenuAndroid/QuitButton/Text").GetComponent<Text>();

        lastPlayedLevel = -1;

        // Caps rendering at 30 frames per second, with vSync enabled as well.
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        isLevelSkipped = false;

        // A fresh install has no key, so the closed default applies and level 1 is opened once and
        // saved.
        if (PlayerPrefs.GetInt("LEVEL001_STATE", LevelButton.STATE_CLOSED).Equals(LevelButton.STATE_CLOSED))
        {
            PlayerPrefs.SetInt("LEVEL001_STATE", LevelButton.STATE_OPENED);
            PlayerPrefs.Save();
        }

        EventsManager.Instance.ExecuteEvent("PerformUI", null);

        onShowMenuHideComplete = OnShowMenuHideComplete;

        UpdateAudio();

        var languageManager = LanguageManager.Instance;
        // The handler is attached before ChangeLanguage so that a change raised by this call
        // reaches it and fills in the labels.
        languageManager.OnChangeLanguage += OnChangeLanguage;
        // Uses the saved choice if one exists; otherwise the system language decides.
        languageManager.ChangeLanguage(PlayerPrefs.GetString("lang", GetDefaultLanguage()));

        // The ad controller exists only after the user accepts; until then every ad call below
        // is skipped.
        _privacyDialogController.RequestUserAgreement(() =>
        {
            _adController = AdController.Create<Belvero.Extensions.Ads.Impl.AppodealAdAdapter>();
        });
    }

    public string GetDefaultLanguage()
    {
        // Russian, Belarusian and Ukrainian systems get "ru"; every other system language falls
        // back to "en-US".
        if (Application.systemLanguage.Equals(SystemLanguage.Russian) ||
            Application.systemLanguage.Equals(SystemLanguage.Belarusian) ||
            Application.systemLanguage.Equals(SystemLanguage.Ukrainian))
        {
            return "ru";
        }
        else
            return "en-US";
    }

    public void RegisterMultilanguageLabel(MultilangLabel label)
    {
        if (multilanguageLabels == null)
        {
            multilanguageLabels = new List<MultilangLabel>();
        }

        // Duplicates are ignored, so a label registering twice is still refreshed once per
        // language change.
        if (!multilanguageLabels.Contains(label))
        {
            multilanguageLabels.Add(label);
        }
    }

    void OnChangeLanguage(LanguageManager languageManager)
    {
        // The continue button reads NewGame until level 2 leaves the closed state, then reads
        // Continue.
        if (PlayerPrefs.GetInt("LEVEL002_STATE").Equals(LevelButton.STATE_CLOSED))
        {
            continueButtonText.text = languageManager.GetTextValue("NewGame");
        }
        else
        {
            continueButtonText.text = languageManager.GetTextValue("Continue");
        }

        levelsButtonText.text = languageManager.GetTextValue("Levels");

        // Only the exit label is null-checked; every other text field here must be assigned, or
        // this handler throws.
        if (exitButtonText != null)
        {
            exitButtonText.text = languageManager.GetTextValue("Exit");
        }

        pauseDialogTitleText.text = languageManager.GetTextValue("Pause.Title");
        pauseDialogSoundsText.text = languageManager.GetTextValue("Pause.Sounds");
        pauseDialogMusicText.text = languageManager.GetTextValue("Pause.Music");
        pauseDialogContinueText.text = languageManager.GetTextValue("Continue");
        pauseDialogSkipText.text = languageManager.GetTextValue("Pause.Skip");
        pauseDialogRestartText.text = languageManager.GetTextValue("Pause.Restart");
        pauseDialogMenuText.text = languageManager.GetTextValue("Pause.Menu");

        helpDialogTitleText.text = languageManager.GetTextValue("Help.Title");
        helpDialogHintText.text = languageManager.GetTextValue("Help.Hint");
        helpDialogContinueText.text = languageManager.GetTextValue("Continue");

        loadingText.text = languageManager.GetTextValue("Loading");

        if (multilanguageLabels != null)
        {
            for (int i = 0; i < multilanguageLabels.Count; ++i)
            {
                multilanguageLabels[i].OnLanguageChanged();
            }
        }
    }

    public void ChangeLanguage()
    {
        // Toggles between the two supported languages; any loaded language other than en-US
        // switches to en-US.
        if (SmartLocalization.LanguageManager.Instance.LoadedLanguage == "en-US")
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("ru");
            PlayerPrefs.SetString("lang", "ru");
        }
        else
        {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-US");
            PlayerPrefs.SetString("lang", "en-US");
        }
        
        PlayerPrefs.Save();

        AudioManager.Instance.PlaySound("Tap");
    }

    public LevelController GetCurrentLevel()
    {
        return currentLevel;
    }

    public InventoryController GetInventoryController()
    {
        return inventoryController;
    }

    /// <summary>
    /// Coroutine that turns a loaded prefab, or an already built level object when readyInstantiate
    /// is true, into the current level. It runs any pending ads and then reveals the scene.
    /// </summary>
    public IEnumerator CompleteLevelLoading(int targetLevelID, GameObject targetLevelPrefab, bool readyInstantiate)
    {
        // Yields once, so the rest runs no earlier than the next frame.
        yield return false;

        currentLevelPrefab = targetLevelPrefab;

        GameObject level = null;

        if (readyInstantiate)
        {
            level = targetLevelPrefab;
            level.SetActive(true);
        }
        else
        {
            level = (GameObject) Instantiate(currentLevelPrefab, Vector3.up, Quaternion.Euler(0, 0, 0));
        }

        currentLevel = level.GetComponent<LevelController>();
        currentLevel.id = targetLevelID;
        level.transform.parent = sceneHolder.transform;

        // D3 pads the id to three digits, so level 7 is shown as the localized word followed by
        // 007.
        inventoryController.SetLevelName(
               string.Format(
                   (LanguageManager.Instance.GetTextValue("Inventory.Level")) + " {0:D3}",
                   currentLevel.GetID()));

        
        // A skipped level costs a rewarded video, and the coroutine waits until it closes; with no
        // ad controller, yield return null only waits a frame.
        if (isLevelSkipped)
        {
            isLevelSkipped = false;
            yield return _adController?.ShowAndWaitForClose(AdType.RewardedVideo);
        }
        // Levels 7 and above also get an interstitial, so a skip into such a level plays both ads
        // in sequence before the reveal.
        if (targetLevelID > 6)
        {
            yield return _adController?.ShowAndWaitForClose(AdType.Interstitial);    
        }

        blackHoverBetweenLevelsCanvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
        {
            lastPlayedLevel = currentLevel.GetID();
            blackHoverBetweenLevelsCanvasGroup.blocksRaycasts = false;

            // The rating prompt appears on the level stored in RateOnLevel (24 by default), unless
            // help is on screen.
            if (currentLevel.id == PlayerPrefs.GetInt("RateOnLevel", 24) && !HelpManager.Instance.HelpVisible())
            {
                ShowRateDialog();
            }
        });

        if (menu.activeSelf)
        {
            menu.SetActive(false);
        }

        if (!inventory.activeSelf)
        {
            inventory.SetActive(true);
        }

        isLevelSkipped = false;

        // The help walkthrough is started only when the reloaded level has a help controller.
        if (currentLevel.helpController != null && _isLevelLoadingInHelpMode)
        {
            HelpManager.Instance.InitializeHelp(currentLevel.helpController);
            _isLevelLoadingInHelpMode = false;
        }

        // Runs after the old level was destroyed in OnHideComplete, so its assets can now be
        // released.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        _adController?.Show(AdType.Banner);
    }

    /// <summary>
    /// Runs once the between-levels overlay is fully black, so the old level is removed out of view
    /// before the loader starts.
    /// </summary>
    void OnHideComplete(int targetLevelID)
    {
        if (currentLevel != null)
        {
            Destroy(currentLevel.gameObject);
            currentLevel = null;
        }

        corridor.SetActive(false);

        HelpManager.Instance.Clean();

        StartCoroutine(LevelsManager.Instance.LoadLevel(targetLevelID));

        EventsManager.Instance.ExecuteEvent("ShowGame", null);
    }

    /// <summary>
    /// Runs once the menu overlay is fully black; it tears down the level and refreshes the labels
    /// (NewGame becomes Continue once level 2 is reached) before revealing the menu.
    /// </summary>
    public void OnShowMenuHideComplete()
    {
        OnChangeLanguage(LanguageManager.Instance);

        if (currentLevel != null)
        {
            Destroy(currentLevel.gameObject);
            currentLevel = null;
        }

        inventoryController.Cleanup();
        blackHoverCanvasGroup.DOFade(0f, 0.5f);
        blackHoverCanvasGroup.blocksRaycasts = false;

        if (!menu.activeSelf)
        {
            menu.SetActive(true);
        }

        if (inventory.activeSelf)
        {
            inventory.SetActive(false);
        }

        HelpManager.Instance.Clean();
        
        EventsManager.Instance.ExecuteEvent("ShowMenu", null);

        _adController?.Show(AdType.Banner);
    }

    /// <summary>
    /// Marks the current level completed, opens the next one if it is still closed, and sends one
    /// ChangeLevelState event per changed key before saving.
    /// </summary>
    public void CompleteLevel()
    {
        AudioManager.Instance.PlaySound("Applauds");

        completeLevelSystems[0].Play();
        completeLevelSystems[1].Play();

        PlayerPrefs.SetInt(
            string.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().GetID()),
            LevelButton.STATE_COMPLETED);

        changeLevelStateArg.levelID = GetCurrentLevel().GetID();
        EventsManager.Instance.ExecuteEvent("ChangeLevelState", changeLevelStateArg);

        // Completing level 100 opens key 101 here, which ContinueGame later treats as the end of
        // the game.
        if (PlayerPrefs.GetInt(
                string.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().GetID() + 1)) ==
            LevelButton.STATE_CLOSED)
        {
            PlayerPrefs.SetInt(
                string.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().GetID() + 1),
                LevelButton.STATE_OPENED);

            changeLevelStateArg.levelID = GetCurrentLevel().GetID() + 1;
            EventsManager.Instance.ExecuteEvent("ChangeLevelState", changeLevelStateArg);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Refreshes every tagged level button from the stored states, for example after progress
    /// changed.
    /// </summary>
    public void UpdateLevelButtons()
    {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("LevelButton");

        foreach (var button in buttons)
        {
            button.GetComponent<LevelButton>().ReadState();
            button.GetComponent<LevelButton>().UpdateButtonView();
        }
    }

    /// <summary>
    /// Starts a level switch: input is blocked, the black overlay fades in over 0.5 s, and
    /// OnHideComplete continues the switch when the fade ends.
    /// </summary>
    public void LoadLevel(int id)
    {
        TutorialController.Instance.Reset();
        
        if (Master.Instance != null)
        {
            Master.Instance.gameObject.SetActive(false);
        }

        blackHoverBetweenLevelsCanvasGroup.blocksRaycasts = true;
        inventoryController.Cleanup();
        blackHoverBetweenLevelsCanvasGroup.DOFade(1f, 0.5f).OnComplete(() => { OnHideComplete(id); });

        // The banner is hidden at once and shown again by CompleteLevelLoading.
        _adController?.Hide(AdType.Banner);
    }

    /// <summary>
    /// Picks the highest index from 0 to TOTAL_LEVELS + 1 whose stored state is above closed; the one
    /// past TOTAL_LEVELS, opened by completing the last level, shows the last-level dialog instead.
    /// </summary>
    public void ContinueGame()
    {
        AudioManager.Instance.PlaySound("Tap");

        int lastLevel = 0;
        // Scans every key instead of stopping at the first closed one, so a level opened by
        // skipping still counts. For example, if levels 0 to 5 are above closed and 6 is closed,
        // lastLevel is 5.
        for (int i = 0; i <= TOTAL_LEVELS + 1; ++i)
        {
            if (PlayerPrefs.GetInt(
                    string.Format("LEVEL{0:D3}_STATE", i)) > LevelButton.STATE_CLOSED)
            {
                lastLevel = i;
            }
        }

        // If no key is above closed, lastLevel stays 0 and level 0 is loaded.
        if (lastLevel <= TOTAL_LEVELS)
        {
            LoadLevel(lastLevel);
        }
        else
        {
            ShowLastDialog();
        }
    }

    public void RestartLevel()
    {
        // Does nothing if no level has been loaded yet.
        if (currentLevelPrefab != null)
        {
            LoadLevel(GetCurrentLevel().GetID());

            HelpManager.Instance.Clean();
        }
    }

    public void RestartLevelInHelpMode()
    {
        if (currentLevelPrefab != null)
        {
            // The rewarded video is started without waiting, and the reload begins right away.
            _adController?.Show(AdType.RewardedVideo);

            _isLevelLoadingInHelpMode = true;
            LoadLevel(GetCurrentLevel().GetID());
        }
    }

    public void SkipLevel()
    {
        // For example, skipping level 100 gives 101, which is above TOTAL_LEVELS, so the
        // last-level dialog is shown instead.
        if (GetCurrentLevel().GetID() + 1 <= TOTAL_LEVELS)
        {
            // Read by CompleteLevelLoading, which plays a rewarded video before revealing the next
            // level.
            isLevelSkipped = true;

            if (PlayerPrefs.GetInt(
                    string.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().GetID() + 1)) ==
                LevelButton.STATE_CLOSED)
            {
                PlayerPrefs.SetInt(
                    string.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().GetID() + 1),
                    LevelButton.STATE_OPENED);

                changeLevelStateArg.levelID = GetCurrentLevel().GetID() + 1;
                EventsManager.Instance.ExecuteEvent("ChangeLevelState", changeLevelStateArg);
            }

            PlayerPrefs.Save();

            LoadLevel(GetCurrentLevel().GetID() + 1);

            HelpManager.Instance.Clean();
        }
        else
        {
            ShowLastDialog();
        }
    }

    /// <summary>
    /// Fades the dim overlay to full black, then OnShowMenuHideComplete swaps the level for the
    /// menu.
    /// </summary>
    public void ShowMainMenu()
    {
        _adController?.Hide(AdType.Banner);

        blackHoverCanvasGroup.blocksRaycasts = true;
        inventoryController.Cleanup();
        blackHoverCanvasGroup.DOFade(1f, 0.5f).OnComplete(() =>
        {
            onShowMenuHideComplete();
        });

        HelpManager.Instance.Clean();
    }

    /// <summary>
    /// Dialogs slide to local y 100 to show and to y 800 to hide, over a 0.7-alpha overlay; help
    /// hints are hidden while paused.
    /// </summary>
    public void ShowPauseDialog()
    {
        pauseDialog.gameObject.SetActive(true);
        AudioManager.Instance.PlaySound("Tap");
        blackHoverCanvasGroup.blocksRaycasts = true;

        pauseDialog.transform.DOLocalMoveY(100f, 0.5f);
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);

        HelpManager.Instance.Hide();
    }

    public void HidePauseDialog()
    {
        AudioManager.Instance.PlaySound("Tap");
        blackHoverCanvasGroup.blocksRaycasts = false;

        blackHoverCanvasGroup.DOFade(0f, 0.5f);
        pauseDialog.transform.DOLocalMoveY(800f, 0.5f).OnComplete(() => { pauseDialog.gameObject.SetActive(false); });

        HelpManager.Instance.Show();
    }

    public void ShowHelpDialog()
    {
        // All three tabs are cleared first, so exactly one is turned on below.
        tabAds.gameObject.SetActive(false);
        tabNoAds.gameObject.SetActive(false);
        tabNoHelp.gameObject.SetActive(false);
        
        // Shows the ad tab only when a rewarded video can play, the no-ads tab when help exists
        // without ads, and the no-help tab when the level has no help controller.
        if (GetCurrentLevel().helpController != null)
        {
            if (_adController != null && _adController.CanShow(AdType.RewardedVideo))
            {
                tabAds.gameObject.SetActive(true);
            }
            else
            {
                tabNoAds.gameObject.SetActive(true);
            }
        }
        else
        {
            tabNoHelp.gameObject.SetActive(true);
        }
        
        helpDialog.gameObject.SetActive(true);
        AudioManager.Instance.PlaySound("Tap");
        blackHoverCanvasGroup.blocksRaycasts = true;

        helpDialog.transform.DOLocalMoveY(100f, 0.5f);
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
    }

    public void HideHelpDialog()
    {
        AudioManager.Instance.PlaySound("Tap");
        blackHoverCanvasGroup.blocksRaycasts = false;

        blackHoverCanvasGroup.DOFade(0f, 0.5f);
        helpDialog.transform.DOLocalMoveY(800f, 0.5f).OnComplete(() => { helpDialog.gameObject.SetActive(false); });
    }

    public void ShowRateDialog()
    {
        rateUsDialog.gameObject.SetActive(true);
        blackHoverCanvasGroup.blocksRaycasts = true;

        rateUsDialog.transform.DOLocalMoveY(100f, 0.5f);
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
    }

    public void HideRateDialog()
    {
        blackHoverCanvasGroup.blocksRaycasts = false;

        blackHoverCanvasGroup.DOFade(0f, 0.5f);
        rateUsDialog.transform.DOLocalMoveY(800f, 0.5f).OnComplete(() => { rateUsDialog.gameObject.SetActive(false); });
    }

    /// <summary>
    /// With no ad controller, or no rewarded video ready, the level is skipped at once without
    /// asking.
    /// </summary>
    public void ShowRewardedConfirmDialog()
    {
        if (_adController != null && _adController.CanShow(AdType.RewardedVideo))
        {
            rewardedDialog.gameObject.SetActive(true);
            blackHoverCanvasGroup.blocksRaycasts = true;

            rewardedDialog.transform.DOLocalMoveY(100f, 0.5f);
            blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
        }
        else
        {
            SkipLevel();
        }
    }

    public void HideRewardedConfirmDialog()
    {
        blackHoverCanvasGroup.blocksRaycasts = false;

        blackHoverCanvasGroup.DOFade(0f, 0.5f);
        rewardedDialog.transform.DOLocalMoveY(800f, 0.5f)
            .OnComplete(() => { rewardedDialog.gameObject.SetActive(false); });
    }

    public void RateTheGame()
    {
        AudioManager.Instance.PlaySound("Tap");

        // 999 is a value no level id up to TOTAL_LEVELS reaches, so the rating prompt is not shown
        // again.
        PlayerPrefs.SetInt("RateOnLevel", 999);
        PlayerPrefs.Save();
        Application.OpenURL("market://details?id=com.belvero.doors_puzzle_box");
    }

    public void OpenOK()
    {
        Application.OpenURL("http://ok.ru/group/10000000000001");
    }

    public void OpenVK()
    {
        Application.OpenURL("https://vk.com/proteygames");
    }

    public void OpenFB()
    {
        Application.OpenURL("https://www.facebook.com/proteygames");
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL("https://proteygames.example");
    }

    public void RateLater()
    {
        // Moves the prompt ten levels on; for example, the default 24 becomes 34, and a second
        // delay gives 44.
        PlayerPrefs.SetInt("RateOnLevel", PlayerPrefs.GetInt("RateOnLevel", 24) + 10);
        PlayerPrefs.Save();
    }

    public void ShowLastDialog()
    {
        lastLevelDialog.gameObject.SetActive(true);
        blackHoverCanvasGroup.blocksRaycasts = true;

        lastLevelDialog.transform.DOLocalMoveY(100f, 0.5f);
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);

        HelpManager.Instance.Hide();
    }

    public void HideLastDialog()
    {
        blackHoverCanvasGroup.blocksRaycasts = false;

        blackHoverCanvasGroup.DOFade(0f, 0.5f);
        lastLevelDialog.transform.DOLocalMoveY(800f, 0.5f)
            .OnComplete(() => { lastLevelDialog.gameObject.SetActive(false); });

        HelpManager.Instance.Show();
    }

    /// <summary>
    /// Only stores the choice; nothing in this class reads the sound state back.
    /// </summary>
    public void SetSound(int state)
    {
        PlayerPrefs.SetInt("AUDIO_SOUND_STATE", state);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores the choice only; UpdateAudio must be called for the mute to change.
    /// </summary>
    public void SetMusic(int state)
    {
        PlayerPrefs.SetInt("AUDIO_MUSIC_STATE", state);
        PlayerPrefs.Save();
    }

    public void UpdateAudio()
    {
        // Mutes the environment source when the music preference is off; a missing key counts as
        // on.
        AudioManager.Instance.environmentAudioSource.mute =
            PlayerPrefs.GetInt("AUDIO_MUSIC_STATE", AUDIO_STATE_ON).Equals(AUDIO_STATE_OFF);
    }

    /// <summary>
    /// Dims and blocks input without opening any dialog; HideHover undoes both.
    /// </summary>
    public void ShowHover()
    {
        blackHoverCanvasGroup.blocksRaycasts = true;
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
    }

    public void HideHover()
    {
        blackHoverCanvasGroup.blocksRaycasts = false;
        blackHoverCanvasGroup.DOFade(0f, 0.5f);
    }

    /// <summary>
    /// Payload for ChangeLevelState events, holding the id of the level whose stored state changed.
    /// </summary>
    public class ChangeLevelStateArg : EventsManager.IEventArg
    {
        public int levelID;
    }
}
