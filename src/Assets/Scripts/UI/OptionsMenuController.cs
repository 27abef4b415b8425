/*
 * Keeps the player's options as JSON in Unity's persistent data folder and applies them to frame
 * rate, VSync, screen mode, locale and MasterAudio volumes. On Start it loads the saved file, or
 * on first run builds defaults and takes the language from Steam, then applies everything. On a
 * Steam Deck it also forces 1280x720 windowed. Each UI callback writes into PlayerGameSettings and
 * then reapplies it, while InitSettings copies the stored values back into the widgets without
 * firing those callbacks. Update handles Escape for the pause and settings panels, using the
 * EscapeMenuOpen flag that the button handlers also read and set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Localization.Settings;
using Steamworks;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept as one instance across scene loads, so the settings object and the Escape handling live for
/// the whole session.
/// </summary>
public class OptionsMenuController : MonoBehaviour
{
    /// <summary>
    /// Menu is the settings panel and Escape is the pause panel; the handlers below switch between
    /// them.
    /// </summary>
    public GameObject Menu;
    public GameObject Escape;
    /// <summary>
    /// Assigned in Awake to the first controller that wakes; later copies destroy themselves.
    /// </summary>
    public static OptionsMenuController Instance { get; private set; }
    public TMP_Dropdown ResolutionDropDown;
    public TMP_Dropdown FrameRateDropDown;
    public TMP_Dropdown WindowDropDown;
    public TMP_Dropdown LanguageDropDown;
    public Toggle VSyncToggle;
    public Toggle QuickCompost;
    public Slider MasterVolumeSlider;
    public Slider MusicVolumeSlider;
    public Slider EffectVolumeSlider;
    public TextMeshProUGUI  MasterVolumeText;
    public TextMeshProUGUI  MusicVolumeText;
    public TextMeshProUGUI  EffectVolumeText;
    /// <summary>
    /// True while the pause panel is logically open, including while the settings panel covers it;
    /// ReturnButton reads it to decide whether to show the pause panel again.
    /// </summary>
    private bool EscapeMenuOpen = false;
    /// <summary>
    /// Replaced whole on load, changed in place by every UI handler, and written to disk only by
    /// SaveSettings.
    /// </summary>
    public GameOptionsSettings PlayerGameSettings;
    /// <summary>
    /// Bare file name; GetFilePath puts it under the persistent data folder.
    /// </summary>
    private String SettingsFile = "PlayerSettings.json";

    private void OnEnable()
    {
        // Any locale change, including the one InitSettingFromData makes, re-translates the
        // dropdown labels; the handler is removed in OnDisable.
        LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
    }

    private void OnDisable()
    {
        LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
    }

    private void OnLocaleChanged(UnityEngine.Localization.Locale newLocale)
    {
        SetLocalizedSettings();
    }
    
    
    private void Awake()
    {
        // The first instance claims the singleton and survives scene loads; a controller in a
        // later scene finds Instance set and removes itself, so Escape is handled once.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    
    /// <summary>
    /// Reads the whole settings file from the persistent data folder into a string.
    /// </summary>
    private string ReadFromFIle(string fileName)
    {
        string fullPath = GetFilePath(fileName);
        string result;
        if (File.Exists(fullPath))
        {
            using (StreamReader reader = new StreamReader(fullPath))
            {
                result = reader.ReadToEnd();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("File not found");
            return "Success";

        }

        return result;
    }

    public void LoadSettings()
    {
        PlayerGameSettings = new GameOptionsSettings();
        string json = ReadFromFIle(SettingsFile);
        // TypeNameHandling.None means any $type entries in the JSON are not used to choose types;
        // the target is always GameOptionsSettings.
        PlayerGameSettings = JsonConvert.DeserializeObject<GameOptionsSettings>(json, new JsonSerializerSettings() {ReferenceLoopHandling = ReferenceLoopHandling.Ignore, TypeNameHandling = TypeNameHandling.None});
    }

    private string GetFilePath(string fileName)
    {
        // For example "PlayerSettings.json" becomes persistentDataPath + "/PlayerSettings.json",
        // which is the same path for reads, writes and the existence check.
        return Application.persistentDataPath + "/" + fileName;
    }

    //write game data to JSON
    public void SaveSettings()
    {
        // Times serialization plus the disk write and logs the total in milliseconds.
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();
        // TypeNameHandling.All writes $type metadata into the JSON alongside the values.
        string json = JsonConvert.SerializeObject(PlayerGameSettings, new JsonSerializerSettings() {ReferenceLoopHandling = ReferenceLoopHandling.Ignore, TypeNameHandling = TypeNameHandling.All});
        WriteToFile(SettingsFile, json);
        stopWatch.Stop();
        UnityEngine.Debug.Log("saving took :"+stopWatch.ElapsedMilliseconds.ToString()+" Milliseconds");
    }

    //write player data
    private void WriteToFile(string fileName, string json)
    {
        // FileMode.Create truncates an existing file, so each save replaces the whole file;
        // disposing the writer flushes and closes the stream.
        using (StreamWriter writer = new StreamWriter(new FileStream(GetFilePath(fileName), FileMode.Create)))
        {
            writer.Write(json);
        }
    }

    //load settings if exists, otherwise make :)
    private void LoadPlayerGameSettings()
    {
        // The file's existence decides between a normal load and first-run defaults.
        if (File.Exists(GetFilePath(SettingsFile))) //settings exitst
        {
            UnityEngine.Debug.Log("Settings exists, load file!");
            LoadSettings();
        }
        else //settings doesnt exist (first time playing)
        {
            // Defaults come from the GameOptionsSettings constructor; only the language may be
            // changed below.
            PlayerGameSettings = new GameOptionsSettings();
            // The && short-circuits, so SteamApps is only queried when the Steam client is valid.
            // The language is taken only when Steam's game language is one the app lists as
            // available; codes not mapped below keep the default.
            if (SteamClient.IsValid&&SteamApps.AvailableLanguages.Contains(SteamApps.GameLanguage))//steam setting is supported, and is valid
            {
                UnityEngine.Debug.Log("Setting base language from steam");
                if (SteamApps.GameLanguage == "en")
                {
                    PlayerGameSettings.Langauge = "English";
                }
                if (SteamApps.GameLanguage == "zh-CN")
                {
                    PlayerGameSettings.Langauge = "Chinese";
                }
                if (SteamApps.GameLanguage == "es")
                {
                    PlayerGameSettings.Langauge = "Spanish";
                }
                if (SteamApps.GameLanguage == "fr")
                {
                    PlayerGameSettings.Langauge = "French";
                }
                if (SteamApps.GameLanguage == "cs")
                {
                    PlayerGameSettings.Langauge = "Czech";
                }
                if (SteamApps.GameLanguage == "de")
                {
                    PlayerGameSettings.Langauge = "German";
                }
                if (SteamApps.GameLanguage == "zh-TW")
                {
                    PlayerGameSettings.Langauge = "TradChinese";
                }
            }
            // Writing the defaults means the next launch takes the load branch instead.
            SaveSettings();
        }
        // Both branches end here so the dropdown labels match the current locale.
        SetLocalizedSettings();
    }

    /// <summary>
    /// Writes translated text into each dropdown option. The caption is a separate text field, so
    /// it is rewritten only for the selected index. Indices must match the handlers: window 0 Full
    /// Screen, 1 Window, 2 Borderless; language 0 English through 6 TradChinese. The dropdowns need
    /// at least 3 and 7 options.
    /// </summary>
    private void SetLocalizedSettings()
    {
        //Localize Dropdowns at start of game;
        WindowDropDown.options[0].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics__WindowMode_FullScreen").Value;
        if (WindowDropDown.value == 0)
        {
            WindowDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics__WindowMode_FullScreen").Value;
        }
        WindowDropDown.options[1].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics__WindowMode_Window").Value;
        if (WindowDropDown.value == 1)
        {
            WindowDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics__WindowMode_Window").Value;
        }
        WindowDropDown.options[2].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics__WindowMode_Borderless").Value;
        if (WindowDropDown.value == 2)
        {
            WindowDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics__WindowMode_Borderless").Value;
        }
        //language options menu
        LanguageDropDown.options[0].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_English").Value;
        if (LanguageDropDown.value == 0)
        {
            LanguageDropDown.captionText.text =  LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_English").Value;
        }

        LanguageDropDown.options[1].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_Chinese").Value;
        if (LanguageDropDown.value == 1)
        {
            LanguageDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_Chinese").Value;
        }

        LanguageDropDown.options[2].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_Spanish").Value;
        if (LanguageDropDown.value == 2)
        {
            LanguageDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_Spanish").Value;
        }

        LanguageDropDown.options[3].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_French").Value;
        if (LanguageDropDown.value == 3)
        {
            LanguageDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_French").Value;
        }

        LanguageDropDown.options[4].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_Czech").Value;
        if (LanguageDropDown.value == 4)
        {
            LanguageDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_Czech").Value;
        }

        LanguageDropDown.options[5].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_German").Value;
        if (LanguageDropDown.value == 5)
        {
            LanguageDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_German").Value;
        }
        LanguageDropDown.options[6].text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_TradChinese").Value;
        if (LanguageDropDown.value == 6)
        {
            LanguageDropDown.captionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SettingsMenu_Graphics_Language_TradChinese").Value;
        }
    }
    
    //load data at the start of the game
    private void Start()
    {
        // Loading must come first, because InitSettingFromData reads PlayerGameSettings.
        LoadPlayerGameSettings();
        InitSettingFromData();
        // Runs on every launch on a Steam Deck, so a saved resolution or window mode is replaced
        // by 1280x720 windowed, saved, and applied again.
        if (SteamUtils.IsRunningOnSteamDeck)
        {
            Instance.PlayerGameSettings.Resolution = "1280x720";
            Instance.PlayerGameSettings.WindowedMode = "Window";
            Instance.SaveSettings();
            Instance.InitSettingFromData();
        } 
    }
    private void Update()
    {
        // Escape is ignored during transitions, and also while any loaded scene is named
        // "MainMenu".
        if (GameManager.Instance.Transitioning == false && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!SceneManager.GetAllScenes().Any(x => x.name == "MainMenu"))
            {
                // Three states: nothing open shows the pause panel; settings open saves and goes
                // back to the pause panel; pause panel alone closes it.
                if (EscapeMenuOpen == false)
                {
                    OpenEscapeMenu();
                }
                else if (Menu.activeSelf) //if settings menu is open, go back to escape menu
                {
                    // Saves when leaving settings by Escape, as ReturnButton does; each change was
                    // already applied by its handler.
                    SaveSettings();
                    OpenEscapeMenu();
                    Menu.SetActive(false);
                }
                else if (!Menu.activeSelf) //not in menus, close menu
                {
                    ReturnEscapeMenu();
                }
            }

           
        }
    }

    /// <summary>
    /// SetValueWithoutNotify and SetIsOnWithoutNotify keep the change handlers from firing, which
    /// would otherwise reapply settings and play a sound for every widget. Volume labels show the
    /// 0–1 value as a percentage, for example 0.75 gives "75%".
    /// </summary>
    public void InitSettings()
    {
        Menu.SetActive(true);
        VSyncToggle.SetIsOnWithoutNotify(PlayerGameSettings.VSync);
        QuickCompost.SetIsOnWithoutNotify(PlayerGameSettings.QuickCompostEnabled);
        MasterVolumeSlider.SetValueWithoutNotify(PlayerGameSettings.MasterVolume);
        MusicVolumeSlider.SetValueWithoutNotify(PlayerGameSettings.MusicVolume);
        EffectVolumeSlider.SetValueWithoutNotify(PlayerGameSettings.EffectsVolume);
        MasterVolumeText.text = (PlayerGameSettings.MasterVolume*100).ToString("F0")+"%";
        MusicVolumeText.text = (PlayerGameSettings.MusicVolume*100).ToString("F0")+"%";
        EffectVolumeText.text = (PlayerGameSettings.EffectsVolume*100).ToString("F0")+"%";
        // A WindowedMode string matching none of the three leaves the dropdown where it was.
        if (PlayerGameSettings.WindowedMode == "Full Screen") // set windowed mode player data
        {
            WindowDropDown.SetValueWithoutNotify( 0);
        }

        if (PlayerGameSettings.WindowedMode == "Window")
        {
            WindowDropDown.SetValueWithoutNotify( 1);
        }

        if (PlayerGameSettings.WindowedMode == "Borderless")
        {
            WindowDropDown.SetValueWithoutNotify( 2);
        }
        
        // The stored text must equal an option label exactly; if no label matches, First throws
        // InvalidOperationException and the rest of this method does not run.
        FrameRateDropDown.SetValueWithoutNotify(FrameRateDropDown.options.IndexOf(FrameRateDropDown.options.First(x =>x.text == PlayerGameSettings.MaxFramerate)));
        ResolutionDropDown.SetValueWithoutNotify(ResolutionDropDown.options.IndexOf(ResolutionDropDown.options.First(x => x.text == PlayerGameSettings.Resolution))); //sets resolution from saved data

        // An unrecognised language name leaves the language dropdown unchanged.
        if (PlayerGameSettings.Langauge == "English")
        {
            LanguageDropDown.SetValueWithoutNotify(0);
        }
        if (PlayerGameSettings.Langauge == "Chinese")
        {
            LanguageDropDown.SetValueWithoutNotify(1);
        }
        if (PlayerGameSettings.Langauge == "Spanish")
        {
            LanguageDropDown.SetValueWithoutNotify(2);
        }
        if (PlayerGameSettings.Langauge == "French")
        {
            LanguageDropDown.SetValueWithoutNotify(3);
        }
        if (PlayerGameSettings.Langauge == "Czech")
        {
            LanguageDropDown.SetValueWithoutNotify(4);
        }
        if (PlayerGameSettings.Langauge == "German")
        {
            LanguageDropDown.SetValueWithoutNotify(5);
        }
        if (PlayerGameSettings.Langauge == "TradChinese")
        {
            LanguageDropDown.SetValueWithoutNotify(6);
        }
        


    }

    /// <summary>
    /// Pushes every stored value into the engine and audio system, and is called after each change.
    /// It is idempotent, so calling it again with the same data only reapplies the same values.
    /// </summary>
    public void InitSettingFromData()
    {
        // MaxFramerate must be an integer string such as "60"; Int32.Parse throws on anything
        // else.
        Application.targetFrameRate = Int32.Parse(PlayerGameSettings.MaxFramerate);
        //init VSYNC
        if (PlayerGameSettings.VSync)
        {
            // With vSyncCount above 0, Unity ignores targetFrameRate and paces frames to the
            // display.
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }

        //apply resolution
        if (PlayerGameSettings.Resolution == "1920x1080")
        {
            if (PlayerGameSettings.WindowedMode == "Full Screen")//set resolution based on userdata
            {
                Screen.SetResolution(1920, 1080, FullScreenMode.ExclusiveFullScreen);
            }

            if (PlayerGameSettings.WindowedMode == "Window")
            {
                Screen.SetResolution(1920, 1080, FullScreenMode.Windowed);
            }

            if (PlayerGameSettings.WindowedMode == "Borderless")
            {
                Screen.SetResolution(1920, 1080, FullScreenMode.FullScreenWindow);
            }
        }
        if (PlayerGameSettings.Resolution == "1280x720")
        {
            if (PlayerGameSettings.WindowedMode == "Full Screen")//set resolution based on userdata
            {
                Screen.SetResolution(1280, 720, FullScreenMode.ExclusiveFullScreen);
            }

            if (PlayerGameSettings.WindowedMode == "Window")
            {
                Screen.SetResolution(1280, 720, FullScreenMode.Windowed);
            }

            if (PlayerGameSettings.WindowedMode == "Borderless")
            {
                Screen.SetResolution(1280, 720, FullScreenMode.FullScreenWindow);
            }
        }
        
        if (PlayerGameSettings.Resolution == "640x360")
        {
            if (PlayerGameSettings.WindowedMode == "Full Screen")//set resolution based on userdata
            {
                Screen.SetResolution(640, 360, FullScreenMode.ExclusiveFullScreen);
            }

            if (PlayerGameSettings.WindowedMode == "Window")
            {
                Screen.SetResolution(640, 360, FullScreenMode.Windowed);
            }

            if (PlayerGameSettings.WindowedMode == "Borderless")
            {
                Screen.SetResolution(640, 360, FullScreenMode.FullScreenWindow);
            }
        }
        

        // Maps stored language names to locale codes. "Chinese" uses "zh-Hans" here, while the
        // Steam code mapped to it was "zh-CN". Setting SelectedLocale raises
        // SelectedLocaleChanged, which re-translates the dropdowns.
        if (PlayerGameSettings.Langauge == "English")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("en");
        }

        if (PlayerGameSettings.Langauge == "Chinese")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("zh-Hans");
        }
        
        if (PlayerGameSettings.Langauge == "Spanish")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("es");
        }
        
        if (PlayerGameSettings.Langauge == "French")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("fr");
        }
        
        if (PlayerGameSettings.Langauge == "Czech")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("cs");
        }
        
        if (PlayerGameSettings.Langauge == "German")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("de");
        }
        if (PlayerGameSettings.Langauge == "TradChinese")
        {
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("zh-TW");
        }
        //init sound settings
        MasterAudio.MasterVolumeLevel = PlayerGameSettings.MasterVolume;
        MasterAudio.PlaylistMasterVolume = PlayerGameSettings.MasterVolume*PlayerGameSettings.MusicVolume;
        MasterAudio.SetBusVolumeByName("UI Elements",PlayerGameSettings.EffectsVolume*PlayerGameSettings.MasterVolume);
    }
    

    /// <summary>
    /// Toggle handlers store the new value, reapply all settings and play a short sound as
    /// feedback; nothing is saved until SaveSettings.
    /// </summary>
    public void VSYNCToggleChange(Boolean value)
    {
        PlayerGameSettings.VSync = value;
        InitSettingFromData();
        MasterAudio.PlaySoundAndForget("ErrorNoise");
    }
    public void QuickCompostToggleChange(Boolean value)
    {
        PlayerGameSettings.QuickCompostEnabled = value;
        InitSettingFromData();
        MasterAudio.PlaySoundAndForget("ErrorNoise");
    }

    /// <summary>
    /// Both derived volumes include the master level, so all three audio values are recomputed
    /// here.
    /// </summary>
    public void MasterVolumeSliderChange(Single value)
    {
        PlayerGameSettings.MasterVolume = value;
        MasterAudio.MasterVolumeLevel = PlayerGameSettings.MasterVolume;
        MasterAudio.PlaylistMasterVolume = PlayerGameSettings.MasterVolume*PlayerGameSettings.MusicVolume;
        MasterAudio.SetBusVolumeByName("UI Elements",PlayerGameSettings.EffectsVolume*PlayerGameSettings.MasterVolume);
        MasterVolumeText.text = (value*100f).ToString("F0")+"%";
    }

    /// <summary>
    /// Music affects only the playlist volume, computed as master × music.
    /// </summary>
    public void MusicVolumeSliderChange(Single value)
    {
        PlayerGameSettings.MusicVolume = value;
        MasterAudio.PlaylistMasterVolume = PlayerGameSettings.MasterVolume*PlayerGameSettings.MusicVolume;
        MusicVolumeText.text = (value*100f).ToString("F0")+"%";
    }

    /// <summary>
    /// Effects affect only the "UI Elements" bus, computed as effects × master.
    /// </summary>
    public void EffectVolumeSliderChange(Single value)
    {
        PlayerGameSettings.EffectsVolume = value;
        MasterAudio.SetBusVolumeByName("UI Elements",PlayerGameSettings.EffectsVolume*PlayerGameSettings.MasterVolume);
        EffectVolumeText.text = (value*100f).ToString("F0")+"%";
    }
    
    public void ResolutionsDropdownChange(Int32 value)
    {
        // The label text itself is stored, so it must be a resolution string that
        // InitSettingFromData recognises.
        PlayerGameSettings.Resolution = ResolutionDropDown.options[value].text;
        InitSettingFromData();
        MasterAudio.PlaySoundAndForget("ErrorNoise");
    }
    
    public void FramerateDropdownChange(Int32 value)
    {
        // The label text itself is stored, so labels must be integer strings for Int32.Parse.
        PlayerGameSettings.MaxFramerate = FrameRateDropDown.options[value].text;
        InitSettingFromData();
        MasterAudio.PlaySoundAndForget("ErrorNoise");
    }

    /// <summary>
    /// Index to name in the same order as SetLocalizedSettings; an index outside 0–6 keeps the
    /// previous language.
    /// </summary>
    public void LanguageDropdownChange(Int32 value)
    {
        //English, Chinese, Spanish, French, Czech, German, TradChinese
        if (value == 0)
        {
            PlayerGameSettings.Langauge = "English";
        }
        if (value == 1)
        {
            PlayerGameSettings.Langauge = "Chinese";
        }
        if (value == 2)
        {
            PlayerGameSettings.Langauge = "Spanish";
        }
        if (value == 3)
        {
            PlayerGameSettings.Langauge = "French";
        }
        if (value == 4)
        {
            PlayerGameSettings.Langauge = "Czech";
        }
        if (value == 5)
        {
            PlayerGameSettings.Langauge = "German";
        }
        if (value == 6)
        {
            PlayerGameSettings.Langauge = "TradChinese";
        }
        InitSettingFromData();
        MasterAudio.PlaySoundAndForget("ErrorNoise");

    }
    
    /// <summary>
    /// Index to the WindowedMode strings compared in InitSettingFromData; an index outside 0–2
    /// keeps the previous mode.
    /// </summary>
    public void WindowModeDropdownChange(Int32 value)
    {
        if (value == 0)
        {
            PlayerGameSettings.WindowedMode = "Full Screen";
        }
        if (value == 1)
        {
            PlayerGameSettings.WindowedMode = "Window";
        }
        if (value == 2)
        {
            PlayerGameSettings.WindowedMode = "Borderless";
        }
        InitSettingFromData();
        MasterAudio.PlaySoundAndForget("ErrorNoise");
    }
    
    /// <summary>
    /// Saves, reapplies and closes settings, and returns to the pause panel only when settings were
    /// opened from it.
    /// </summary>
    public void ReturnButton()
    {
        SaveSettings();
        InitSettingFromData();
        Menu.SetActive(false);
        if (EscapeMenuOpen)
        {
            Escape.SetActive(true);
        }
    }

    public void OpenEscapeMenu()
    {
        Escape.SetActive(true);
        EscapeMenuOpen = true;
    }

    public void ReturnEscapeMenu()
    {
        Escape.SetActive(false);
        EscapeMenuOpen = false;
    }

    /// <summary>
    /// EscapeMenuOpen stays true, so ReturnButton or Escape goes back to the pause panel.
    /// </summary>
    public void SettingsMenuEscape()
    {
        Menu.SetActive(true);
        Escape.SetActive(false);

        InitSettings();
    }

    /// <summary>
    /// Closes both panels. Player data is saved only with at least one villager and one barricade
    /// and when not in the battle area; then control goes to the main menu.
    /// </summary>
    public void MainMenuEscape()
    {
        ReturnEscapeMenu();
        
        Menu.SetActive(false);
        if (DataManager.Instance.PlayerData.NumberOfVillagers > 0 &&
            DataManager.Instance.PlayerData.Barricades > 0&& DataManager.Instance.PlayerData._GameLocation != GameLocation.BattleArea)
        {
            DataManager.Instance.Save();
        }
        
        GameManager.Instance.TransitionToGameLocation(GameLocation.MainMenu);
    }

    /// <summary>
    /// Same villager and barricade check as MainMenuEscape, but without the location check;
    /// Application.Quit has no effect inside the editor.
    /// </summary>
    public void EscapeExit()
    {
        if (DataManager.Instance.PlayerData.NumberOfVillagers > 0 && DataManager.Instance.PlayerData.Barricades > 0)
        {
            DataManager.Instance.Save();
        }
        Application.Quit();
    }
}
