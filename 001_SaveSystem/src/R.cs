/*
 * Bootstraps each scene and gives other code one shared entry point. The first R to wake stores
 * itself in get, and later ones destroy their GameObject. Awake applies global settings, then uses
 * the inspector-set state to find managers on named GameObjects and call their Init methods in a
 * fixed order. In LEVEL state it then also sets up the level, loads saved progress and starts the
 * intro. Manager fields are filled only for the current state's branch, so the rest stay null.
 */
using UnityEngine;
using MyBox;

public enum GameState
{
    LEVEL, MAINMENU, CUTSCENE, LOADING_ANDROID
}

public class R : MonoBehaviour
{
    public static R get;
    /// <summary>
    /// Being static, these flags are not tied to any instance and keep their values when R is
    /// recreated in another scene.
    /// </summary>
    [HideInInspector] public static bool shouldSkipTale;
    [HideInInspector] public static bool shouldSkipLogos;
    public static int nextIDToLoadAndroid;

    public static bool shouldSkipCutscene;

    public Texture2D cursorBase;
    public Texture2D cursorClick;

    [HideInInspector] public CameraManager cameraManager;
    [HideInInspector] public DataDownloader data;
    [HideInInspector] public TextManager textManager;
    [HideInInspector] public InteractionManager interactionManager;
    [HideInInspector] public TokenManager tokenManager;
    public UIManager ui;
    [HideInInspector] public Level level;
    [HideInInspector] public PostProcessManager postProcess;
    [HideInInspector] public SoundManager audio;
    /// <summary>
    /// Picks which branch of Awake runs; LOADING_ANDROID has no branch, so only the common setup
    /// happens for it.
    /// </summary>
    public GameState state;
    [HideInInspector] public MainMenu mainMenu;
    [HideInInspector] public Cutscene cutscene;
    [HideInInspector] public SteamManager steam;
    [HideInInspector] public SaveSystem.SaveManager save;
    [HideInInspector] public SettingsManager settings;

    /// <summary>
    /// Awake writes this only in the editor, forcing false; elsewhere it keeps whatever value it
    /// already holds.
    /// </summary>
    [HideInInspector] public bool mobile;

    public const string ACHIEVEMENT_1 = "INUA_ACH_1";
    public const string ACHIEVEMENT_2 = "INUA_ACH_2";
    public const string ACHIEVEMENT_3 = "INUA_ACH_3";
    public const string ACHIEVEMENT_4 = "INUA_ACH_4";
    public const string ACHIEVEMENT_5 = "INUA_ACH_5";
    public const string ACHIEVEMENT_6 = "INUA_ACH_6";
    public const string ACHIEVEMENT_7 = "INUA_ACH_7";
    public const string ACHIEVEMENT_8 = "INUA_ACH_8";
    public const string ACHIEVEMENT_9 = "INUA_ACH_9";
    public const string ACHIEVEMENT_10 = "INUA_ACH_10";
    public const string ACHIEVEMENT_11 = "INUA_ACH_11";
    public const string ACHIEVEMENT_12 = "INUA_ACH_12";

    void Awake()
    {
        // The first instance wins; any later R destroys its own GameObject.
        if (get == null)
            get = this;
        else
            Destroy(gameObject);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // In Script mode Unity does not step 2D physics on its own, so Physics2D.Simulate must be
        // called explicitly.
        Physics2D.simulationMode = SimulationMode2D.Script;

        if (Application.isEditor)
        {
            mobile = false;
        }

        // This static flag is cleared on every Awake.
        SaveSystem.SaveManager.saveSystemEnabled = false;

        Cursor.SetCursor(cursorBase, Vector2.zero, CursorMode.Auto);



        if (state == GameState.LEVEL)
        {
            // Lookups are by exact GameObject name; a missing object makes GetComponent throw on
            // null.
            cameraManager = GameObject.Find("CameraManager").GetComponent<CameraManager>();
            textManager = GameObject.Find("Main").GetComponent<TextManager>();
            data = GameObject.Find("Main").GetComponent<DataDownloader>();
            // An inspector-assigned ui is kept; the name search is only a fallback.
            if (ui == null)
                ui = GameObject.Find("UI").GetComponent<UIManager>();
            level = GameObject.Find("Level").GetComponent<Level>();

            interactionManager = GameObject.Find("Main").GetComponent<InteractionManager>();
            tokenManager = GameObject.Find("Main").GetComponent<TokenManager>();
            audio = GameObject.Find("Main").GetComponent<SoundManager>();
            postProcess = GameObject.Find("PostProcessing").GetComponent<PostProcessManager>();
            steam = GameObject.Find("Main").GetComponent<SteamManager>();
            save = GameObject.Find("Main").GetComponent<SaveSystem.SaveManager>();
            settings = GameObject.Find("Main").GetComponent<SettingsManager>();

            // The order matters here: postProcess.Init reads R.get.ui and R.get.cameraManager,
            // which are assigned above and initialised before it.
            steam.Init();
            save.Init();
            audio.Init();
            cameraManager.Init();
            data.Init();
            textManager.Init();
            postProcess.Init();
            settings.Init();
            interactionManager.Init();
            ui.Init();
            level.Init();
            tokenManager.Init();

            // Setup runs after every Init, and LoadLevel after Setup, so saved data is applied to
            // a built level before the intro starts.
            level.Setup();

            save.LoadLevel();

            level.StartIntro();
        }
        else if (state == GameState.MAINMENU)
        {
            // The main menu resolves no camera, level, interaction or token managers, so those
            // fields stay null here.
            textManager = GameObject.Find("Main").GetComponent<TextManager>();
            mainMenu = GameObject.Find("Main").GetComponent<MainMenu>();
            audio = GameObject.Find("Main").GetComponent<SoundManager>();
            postProcess = GameObject.Find("PostProcessing").GetComponent<PostProcessManager>();
            steam = GameObject.Find("Main").GetComponent<SteamManager>();
            save = GameObject.Find("Main").GetComponent<SaveSystem.SaveManager>();
            settings = GameObject.Find("Main").GetComponent<SettingsManager>();

            if (ui == null)
                ui = GameObject.Find("UI").GetComponent<UIManager>();

            steam.Init();
            textManager.Init();
            postProcess.Init();
            settings.Init();
            save.Init();
            audio.Init();
            ui.Init();
            mainMenu.Init();

        }
        else if (state == GameState.CUTSCENE)
        {
            // The cutscene branch resolves no save manager, so save stays null in this state.
            textManager = GameObject.Find("Main").GetComponent<TextManager>();
            cutscene = GameObject.Find("Main").GetComponent<Cutscene>();
            postProcess = GameObject.Find("PostProcessing").GetComponent<PostProcessManager>();
            steam = GameObject.Find("Main").GetComponent<SteamManager>();
            audio = GameObject.Find("Main").GetComponent<SoundManager>();
            settings = GameObject.Find("Main").GetComponent<SettingsManager>();

            if (ui == null)
                ui = GameObject.Find("UI").GetComponent<UIManager>();

            steam.Init();
            textManager.Init();
            postProcess.Init();
            settings.Init();
            audio.Init();
            ui.Init();
            cutscene.Init();
        }
    }

    public void SetCursorBase()
    {
        Cursor.SetCursor(cursorBase, Vector2.zero, CursorMode.Auto);
    }
    public void SetCursorClick()
    {
        Cursor.SetCursor(cursorClick, Vector2.zero, CursorMode.Auto);
    }

    public void QuitGame()
    {
        // steam.Quit runs before Application.Quit so its shutdown happens while the app is still
        // running.
        steam.Quit();
        Application.Quit();
    }

    public void UnlockAchievement(string ach)
    {
        // Uses the same mobile test as PostProcessManager: either the runtime platform or the
        // mobile flag.
        if (Application.isMobilePlatform || mobile)
            MobileAchievementsManager.GetAchievement(ach);
        else
            steam.TriggerAchievement(ach);
    }

}
