/*
 * Keeps the user settings in a JSON file under the persistent data path and pushes them to the
 * language, audio mixer, screen and quality settings. Init must run first: it builds the
 * resolution list that loading and the resolution setters index into, sets the file path, loads
 * the file or writes defaults, then applies everything. Each SetAndApply method stores one value,
 * applies it and rewrites the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;

public class SettingsManager : MonoBehaviour
{
    public delegate void LanguageSettingsChangedDelegate();

    /// <summary>
    /// Static, so listeners subscribe without a reference to the manager; ApplyLanguage raises it
    /// except during Init.
    /// </summary>
    public static event LanguageSettingsChangedDelegate LanguageSettingsChangedEvent;

    private static void LanguageSettingsChanged()
    {
        if (LanguageSettingsChangedEvent != null)
        {
            LanguageSettingsChangedEvent();
        }
    }

    public static string   SETTINGS_FILE_FULL_PATH;

    public SettingsValues settingsValues { get; private set; }

    public static Resolution[] allAvailableResolutions { get; private set; }

    public void Init()
    {
        // Entries that differ only in refresh rate collapse into one, e.g. 1920x1080 at 60 Hz and
        // at 144 Hz keep only the first; if the platform reports none, the current window size
        // becomes the single entry.
        allAvailableResolutions = Screen.resolutions.Distinct(new ResolutionComparer()).ToArray();
        if (allAvailableResolutions.Length == 0)
        {
            allAvailableResolutions = new Resolution[]
            {
                new Resolution() {
                    width = UnityEngine.Screen.width,
                    height = UnityEngine.Screen.height
                }
            };
        }
        SETTINGS_FILE_FULL_PATH = Application.persistentDataPath + "/Settings.json";
        LoadSettingsValues();
        ApplyAllSettings();
    }


    private void LoadSettingsValues()
    {
        if (File.Exists(SETTINGS_FILE_FULL_PATH))
        {
            string json = File.ReadAllText(SETTINGS_FILE_FULL_PATH);
            settingsValues = JsonUtility.FromJson<SettingsValues>(json);
            // A stored index can point past the current list, e.g. when fewer resolutions are
            // reported now; it is replaced by the largest-area one, so among 1280x720 and
            // 1920x1080 the index of 1920x1080.
            if (settingsValues.resolutionId >= allAvailableResolutions.Length)
            {
                Resolution best = allAvailableResolutions.OrderByDescending((Resolution v) => v.width * v.height).First();
                settingsValues.resolutionId = allAvailableResolutions.ToList().IndexOf(best);
                Debug.Log(string.Format("Impossible resolution detected. Fallback to best besolution. ({0} x {1})", best.width, best.height));
            }
        }
        else
        {
            Debug.Log("Didn't found any settings file. Default settings will be used.");
            SetDefaultSettings();
        }
    }

    public void SetDefaultSettings()
    {
        // Defaults are the text manager's language, both volumes at 0.8, the largest-area
        // resolution, fullscreen, help set to 1 and the current quality level; the file is written
        // at once.
        settingsValues = new SettingsValues();
        settingsValues.languageId = R.get.textManager.GetDefaultLanguageId();
        settingsValues.musicVolume = 0.8f;
        settingsValues.voiceVolume = 0.8f;
        Resolution best = allAvailableResolutions.OrderByDescending(v => v.width * v.height).First();
        settingsValues.resolutionId = allAvailableResolutions.ToList().IndexOf(best);
        settingsValues.display = 1;
        settingsValues.help = 1;
        settingsValues.quality = QualitySettings.GetQualityLevel();
        SaveSettingsFile();
    }

    public void ResetHelpSettings()
    {
        settingsValues.help = 1;
        SaveSettingsFile();
    }

    private void ApplyAllSettings()
    {
        ApplyLanguage(true);
        ApplyMusicVolumeDelayed();
        ApplyVoiceVolumeDelayed();
        ApplyResolution();
        ApplyDisplay();
        ApplyQuality();
    }

    private void SaveSettingsFile()
    {
        // The whole SettingsValues object is serialized with pretty printing and overwrites the
        // file, so every setter persists all values, not only the changed one.
        string jsonSettings = JsonUtility.ToJson(settingsValues, true);
        File.WriteAllText(SETTINGS_FILE_FULL_PATH, jsonSettings);
    }

    private void ApplyLanguage(bool fromInit = false)
    {
        R.get.textManager.lang = R.get.textManager.GetLanguageFromId(settingsValues.languageId);

        if (!fromInit)
        {
            LanguageSettingsChanged();
        }
    }

    private void ApplyDisplay()
    {
        // Value 1 means fullscreen and any other value windowed, matching the display combo box
        // order in the settings menu.
        Screen.fullScreen = (settingsValues.display == 1);
    }

    private void ApplyQuality()
    {
        QualitySettings.SetQualityLevel(settingsValues.quality);
    }

    private void ApplyHelp()
    {
    }

    private void ApplyMusicVolume()
    {
        R.get.audio.mixer.SetFloat("MasterVolume", settingsValues.musicVolume.NormalizedVolumeToDecibel());
    }

    private void ApplyVoiceVolume()
    {
        R.get.audio.mixer.SetFloat("VoiceVolume", settingsValues.voiceVolume.NormalizedVolumeToDecibel());
    }

    private async void ApplyMusicVolumeDelayed()
    {
        // The mixer is written after a one millisecond yield, and not at all while the game is in
        // LOADING_ANDROID state.
        await Task.Delay(1);
        if (R.get.state != GameState.LOADING_ANDROID)
        {
            ApplyMusicVolume();
        }
    }

    private async void ApplyVoiceVolumeDelayed()
    {
        await Task.Delay(1);
        if (R.get.state != GameState.LOADING_ANDROID)
        {
            ApplyVoiceVolume();
        }
    }

    private async void ApplyResolution()
    {
        if (Application.isMobilePlatform)
        {
            return;
        }
        // Windowed mode is forced first, then about 34 ms pass before resolution and fullscreen
        // flag are set together at 60 Hz, and another 34 ms before the UI and, in the main menu,
        // its layout adapt.
        Screen.fullScreen = false;
        await Task.Delay(34);
        Resolution newResolution = allAvailableResolutions[settingsValues.resolutionId];
        Debug.Log("[SettingsManager] Setting resolution " + newResolution.width.ToString() + "x" + newResolution.height.ToString());
        Screen.SetResolution(newResolution.width, newResolution.height, settingsValues.display == 1, 60);
        await Task.Delay(34);
        R.get.ui.SetToResolution();
        if (R.get.state == GameState.MAINMENU)
        {
            R.get.mainMenu.SetOnResolution();
        }
    }

    public void SetAndApplyLanguage(int newVal)
    {
        settingsValues.languageId = newVal;
        ApplyLanguage();
        SaveSettingsFile();
    }

    public void SetAndApplyMusicVolume(float newVal)
    {
        settingsValues.musicVolume = newVal;
        ApplyMusicVolume();
        SaveSettingsFile();
    }

    public void SetAndApplyVoiceVolume(float newVal)
    {
        settingsValues.voiceVolume = newVal;
        ApplyVoiceVolume();
        SaveSettingsFile();
    }

    public void SetAndApplyResolution(int newVal)
    {
        settingsValues.resolutionId = newVal;
        // ApplyResolution is async void, so it returns at its first delay and the file is saved
        // before the new resolution is set.
        ApplyResolution();
        SaveSettingsFile();
    }

    public void SetAndApplyDisplay(int newVal)
    {
        settingsValues.display = newVal;
        ApplyDisplay();
        SaveSettingsFile();
    }

    public void SetAndApplyQuality(int newVal)
    {
        settingsValues.quality = newVal;
        ApplyQuality();
        SaveSettingsFile();
    }

    public void SetAndApplyHelp(int newVal)
    {
        settingsValues.help = newVal;
        ApplyHelp();
        SaveSettingsFile();
    }

    public void OnClickGooglePlayButton()
    {
        // The Google Play and Game Center buttons reach the same achievements call; both rate
        // buttons pass this component to the rating helper.
        MobileAchievementsManager.ShowAchievements();
    }

    public void OnClickRateGameAndroidButton()
    {
        MobileRateGameManager.TryShowRateGame(this);
    }

    public void OnClickGameCenterButton()
    {
        MobileAchievementsManager.ShowAchievements();
    }

    public void OnClickRateGameIOSButton()
    {
        MobileRateGameManager.TryShowRateGame(this);
    }
}
