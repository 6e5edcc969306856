/*
 * Settings panel that reads current values from R.get.settings into its combo boxes and sliders
 * and sends every change back through the matching SetAndApply call, which applies and saves it.
 * Init finds each child by path, so the hierarchy names must match, then shows only the rows for
 * the running platform and ends hidden. ShowSlow and Hide play staggered fade coroutines, while
 * HideInstant snaps everything invisible.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour, IShowableSlow, IHideable, IHideableInstant
{
    private TextMeshPro title;
    private BoxCollider col;
    private SpriteRenderer background;
    private UIButton quitButton;
    private UIVerticalList menuList;
    private UIComboBox langComboBox;
    private UIComboBox helpComboBox;
    private UISlider musicSlider;
    private UISlider voiceSlider;
    private UIButton resetSaveButton;
    private UIComboBox resolutionComboBox;
    private UIComboBox displayComboBox;
    private UIComboBox qualityComboBox;
    private UIButton gameCenterButton;
    private UIButton rateGameIOSButton;
    private UIButton googlePlayButton;
    private UIButton rateGameAndroidButton;
    private UIConfirmationPrompt confirmation;
    /// <summary>
    /// Read only in the Windows editor to choose which platform's rows to preview; it stays at its
    /// default PC unless R.get.mobile is set, which makes it IOS.
    /// </summary>
    private DebugSettings simulatingSettings;
    /// <summary>
    /// When true, Hide reloads the MainMenu scene instead of playing the hide animation.
    /// </summary>
    private bool applyLanguageOnClose;

    public void Init()
    {
        if (R.get.mobile)
        {
            simulatingSettings = DebugSettings.IOS;
        }
        applyLanguageOnClose = false;
        background = base.transform.Find("Background").GetComponent<SpriteRenderer>();
        col = background.transform.GetComponent<BoxCollider>();
        quitButton = base.transform.Find("ButtonQuit").GetComponent<UIButton>();
        quitButton.Init();
        title = base.transform.Find("SettingsTitle").GetComponent<TextMeshPro>();
        this.title.text = R.get.textManager.GetText("MainMenu_ButtonSettings");
        confirmation = base.transform.Find("Confirmation").GetComponent<UIConfirmationPrompt>();
        confirmation.Init();
        langComboBox = base.transform.Find("VerticalListSettings/Language").GetComponent<UIComboBox>();
        // A pick goes through OnLanguageValueChange, which applies and saves it and raises the
        // language event that refreshes this title.
        langComboBox.Init(R.get.textManager.GetAvailableLanguagesStringArray(), R.get.textManager.GetIdFromLanguage(R.get.textManager.lang));
        langComboBox.OnValueChange.AddListener(delegate (int value) {
            OnLanguageValueChange(value);
        });
        helpComboBox = base.transform.Find("VerticalListSettings/Help").GetComponent<UIComboBox>();
        string[] helpOptionTextIds = new string[] {
            "SettingsMenu_ConfirmationNo",
            "SettingsMenu_ConfirmationYes"
        };
        // Index 0 is the No text and 1 the Yes text, so the stored help value 1 shows Yes.
        helpComboBox.Init(helpOptionTextIds, R.get.settings.settingsValues.help, true);
        helpComboBox.OnValueChange.AddListener(delegate (int value) {
            R.get.settings.SetAndApplyHelp(value);
        });
        musicSlider = base.transform.Find("VerticalListSettings/Music").GetComponent<UISlider>();
        // Each slider change is applied and written to the settings file straight away.
        musicSlider.Init(R.get.settings.settingsValues.musicVolume);
        musicSlider.OnValueChange.AddListener(delegate (float value) {
            R.get.settings.SetAndApplyMusicVolume(value);
        });
        voiceSlider = base.transform.Find("VerticalListSettings/Voice").GetComponent<UISlider>();
        voiceSlider.Init(R.get.settings.settingsValues.voiceVolume);
        voiceSlider.OnValueChange.AddListener(delegate (float value) {
            R.get.settings.SetAndApplyVoiceVolume(value);
        });
        resetSaveButton = base.transform.Find("VerticalListSettings/ResetSave").GetComponent<UIButton>();
        resetSaveButton.Init();
        resetSaveButton.callback.AddListener(delegate () {
            // Confirming resets progress, passing whether Left Shift is held at that moment, then
            // reloads the MainMenu scene.
            confirmation.Show(R.get.textManager.GetText("SettingsMenu_ResetSaveConfirmation"), delegate () {
                R.get.save.ResetProgress(UnityEngine.Input.GetKey(KeyCode.LeftShift));
                SceneManager.LoadSceneAsync("MainMenu");
            });
        });

        resetSaveButton.gameObject.SetActive(false);

        // A platform group shows when running on that platform, or in the Windows editor when
        // simulatingSettings selects it; a Windows editor with R.get.mobile false shows the PC
        // rows only. On a platform matching no check, such as the macOS editor, all three groups
        // stay hidden.
        InitPCSettings(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor && simulatingSettings == DebugSettings.PC || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == RuntimePlatform.OSXPlayer);
        InitIOSSettings(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor && simulatingSettings == DebugSettings.IOS || UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer);
        InitAndroidSettings(UnityEngine.Application.platform == RuntimePlatform.WindowsEditor && simulatingSettings == DebugSettings.Android || UnityEngine.Application.platform == RuntimePlatform.Android);

        // The vertical list is initialised only after the platform rows have been switched on or
        // off.
        menuList = base.transform.Find("VerticalListSettings").GetComponent<UIVerticalList>();
        menuList.Init();
        HideInstant();
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed menu keeps no handler.
        SettingsManager.LanguageSettingsChangedEvent += OnLanguageSettingsChanged;
    }

    private void OnDisable()
    {
        SettingsManager.LanguageSettingsChangedEvent -= OnLanguageSettingsChanged;
    }

    private void OnLanguageSettingsChanged()
    {
        this.title.text = R.get.textManager.GetText("MainMenu_ButtonSettings");
    }

    private void OnLanguageValueChange(int newLanguageId)
    {
        R.get.settings.SetAndApplyLanguage(newLanguageId);
    }

    private void InitAndroidSettings(bool shouldDisplay)
    {
        // Both buttons are looked up and toggled even when hidden, but listeners are added only
        // when shown.
        googlePlayButton = base.transform.Find("VerticalListSettings/GooglePlay").GetComponent<UIButton>();
        rateGameAndroidButton = base.transform.Find("VerticalListSettings/RateGameAndroid").GetComponent<UIButton>();
        googlePlayButton.gameObject.SetActive(shouldDisplay);
        rateGameAndroidButton.gameObject.SetActive(shouldDisplay);
        if (!shouldDisplay)
        {
            return;
        }
        googlePlayButton.Init();
        googlePlayButton.callback.AddListener(delegate () {
            R.get.settings.OnClickGooglePlayButton();
        });
        rateGameAndroidButton.Init();
        rateGameAndroidButton.callback.AddListener(delegate () {
            R.get.settings.OnClickRateGameAndroidButton();
        });
    }

    private void InitIOSSettings(bool shouldDisplay)
    {
        gameCenterButton = base.transform.Find("VerticalListSettings/GameCenter").GetComponent<UIButton>();
        rateGameIOSButton = base.transform.Find("VerticalListSettings/RateGameIOS").GetComponent<UIButton>();
        gameCenterButton.gameObject.SetActive(shouldDisplay);
        rateGameIOSButton.gameObject.SetActive(shouldDisplay);
        if (!shouldDisplay)
        {
            return;
        }
        gameCenterButton.Init();
        gameCenterButton.callback.AddListener(delegate () {
            R.get.settings.OnClickGameCenterButton();
        });
        rateGameIOSButton.Init();
        rateGameIOSButton.callback.AddListener(delegate () {
            R.get.settings.OnClickRateGameIOSButton();
        });
    }

    private void InitPCSettings(bool shouldDisplay)
    {
        resolutionComboBox = base.transform.Find("VerticalListSettings/Resolution").GetComponent<UIComboBox>();
        displayComboBox = base.transform.Find("VerticalListSettings/Display").GetComponent<UIComboBox>();
        qualityComboBox = base.transform.Find("VerticalListSettings/Quality").GetComponent<UIComboBox>();
        resolutionComboBox.gameObject.SetActive(shouldDisplay);
        displayComboBox.gameObject.SetActive(shouldDisplay);
        qualityComboBox.gameObject.SetActive(shouldDisplay);
        if (!shouldDisplay)
        {
            return;
        }
        // Labels follow the order of allAvailableResolutions, so a combo index is directly a
        // resolutionId.
        string[] resolutions = SettingsManager.allAvailableResolutions.Select(v => v.width.ToString() + "x" + v.height.ToString()).ToArray();
        // An out-of-range stored index is reset to 0 through SetAndApplyResolution, which also
        // applies that resolution and saves the file before the box is filled.
        if (R.get.settings.settingsValues.resolutionId >= resolutions.Length)
        {
            R.get.settings.SetAndApplyResolution(0);
        }
        resolutionComboBox.Init(resolutions, R.get.settings.settingsValues.resolutionId);
        resolutionComboBox.OnValueChange.AddListener(delegate (int value) {
            R.get.settings.SetAndApplyResolution(value);
        });
        string[] displayOptionTextIds = new string[] {
            "SettingsMenu_DisplayOptionWindowed",
            "SettingsMenu_DisplayOptionFullscreen"
        };
        // Index 0 is windowed and 1 fullscreen, matching how SettingsManager reads display.
        displayComboBox.Init(displayOptionTextIds, R.get.settings.settingsValues.display, true);
        displayComboBox.OnValueChange.AddListener(delegate (int value) {
            R.get.settings.SetAndApplyDisplay(value);
        });
        // The box lists Unity's quality level names, so its index is the level passed to
        // QualitySettings.
        qualityComboBox.Init(QualitySettings.names, R.get.settings.settingsValues.quality);
        qualityComboBox.OnValueChange.AddListener(delegate (int value) {
            R.get.settings.SetAndApplyQuality(value);
        });
    }

    public void SetOnResolution()
    {
        // Only x moves, to the UI's top-right reference; y and z are kept.
        quitButton.transform.localPosition = new Vector3(R.get.ui.refTopRightPosition.x, quitButton.transform.localPosition.y, quitButton.transform.localPosition.z);
    }

    public void ShowSlow()
    {
        StartCoroutine(AnimShow());
    }

    /// <summary>
    /// Collider and background come on with a 0.15 s fade; after 0.3 s come the post UI effect,
    /// title fade and list, and after another 0.4 s the quit button, about 0.7 s in all.
    /// </summary>
    private IEnumerator AnimShow()
    {
        col.enabled = true;
        background.enabled = true;
        background.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.3f);
        R.get.postProcess.ShowPostUI();
        title.enabled = true;
        title.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
        menuList.Show();
        yield return new WaitForSeconds(0.4f);
        quitButton.ShowSlow();
    }

    public void Hide()
    {
        if (applyLanguageOnClose)
        {
            SceneManager.LoadSceneAsync("MainMenu");
            return;
        }
        // Stopping coroutines first keeps a still-running show animation from re-enabling parts
        // after the hide starts.
        StopAllCoroutines();
        StartCoroutine(AnimHide());
    }

    /// <summary>
    /// Everything but the background fades at once; the background follows 0.2 s later and the
    /// collider stays active until 0.1 s after that.
    /// </summary>
    private IEnumerator AnimHide()
    {
        R.get.postProcess.HidePostUI();
        confirmation.Hide();
        menuList.Hide();
        quitButton.Hide();
        title.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.2f);
        background.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.1f);
        col.enabled = false;
    }

    public void HideInstant()
    {
        // The post UI effect is left alone while the game is in LOADING_ANDROID state.
        if (R.get.state != GameState.LOADING_ANDROID)
        {
            R.get.postProcess.HidePostUI();
        }
        confirmation.HideInstant();
        menuList.HideInstant();
        quitButton.HideInstant();
        // Alphas are set directly with no tween, so the menu is invisible in the same frame.
        title.alpha = 0f;
        background.SetAlpha(0f);
        col.enabled = false;
    }

    /// <summary>
    /// Platforms that simulatingSettings can select for editor previews.
    /// </summary>
    private enum DebugSettings
    {
        PC,
        IOS,
        Android
    }
}
