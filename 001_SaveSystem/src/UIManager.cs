/*
 * Runs the game's HUD layer. Init finds each child panel and button by its fixed name, initialises
 * it, lays the HUD out for the screen's aspect ratio and safe area, and then hides everything.
 * Other systems reach this class through R.get.ui to show dialog lines, focus views, mind mode,
 * the objective menu, the escape menu, the loading overlay and token reward animations; most of
 * these are coroutines with fixed WaitForSeconds timings. Each frame, LateUpdate projects
 * notifications and the mini bubble from world positions (main camera) to UI positions (UI
 * camera). Init must run before any other member, because the reference fields are null until it
 * does.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
 using UnityEngine.UI;
 using Cinemachine;
 using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Debug = UnityEngine.Debug;

public class UIManager : SerializedMonoBehaviour
{
    /// <summary>
    /// How many renderers or texts are checked between frame yields in
    /// DisableInvisibleSpritesAndTexts. A yield happens whenever the index is a multiple of this
    /// value, so with 20 and 100 sprites it yields at indices 0, 20, 40, 60 and 80, which spreads
    /// the pass over five frames.
    /// </summary>
    [SerializeField] private int invisibleChecksPerFrame = 20;

    [HideInInspector] public HUDButton buttonRotateRight;
    [HideInInspector] public HUDButton buttonRotateLeft;
    [HideInInspector] public DialogBox dialogBox;
    [HideInInspector] public HUDButton buttonScene;
    [HideInInspector] public HUDButton buttonObj;
    [HideInInspector] public HUDButton buttonPause;
    public Sprite tempPortrait;
    public Token prefabToken;
    
    /// <summary>
    /// One-shot flags. The next CheckShowHideButtonsRotate call that shows the matching side plays
    /// that button's intro animation and clears the flag. The side is counted after the
    /// inverted-dolly swap, so it refers to the direction of travel, not to the button's field
    /// name.
    /// </summary>
    [HideInInspector] public bool shouldShowIntroLeft;
    [HideInInspector] public bool shouldShowIntroRight;
    
    [HideInInspector] public MindMode mindMode;
    [HideInInspector] public ObjectiveMenu objMenu;
    [HideInInspector] public Credits credits;
    
    private List<Token> listCharTokens;
    private List<Token> listGlobalTokens;

    // FOCUS
    private SpriteRenderer backFocus;
    private UIButton backFocusButton;
    private Transform focusHolder;
    /// <summary>
    /// Set by ShowFocus to the instantiated copy. SetToResolution forwards layout to it, and both
    /// hide paths destroy it.
    /// </summary>
    [HideInInspector] public Focus currentFocus;
    
    // MINIBULLE
    [HideInInspector] public MiniBulle miniBulle;

    // NOTIFS
    [HideInInspector] public Notif basePersoNotif;
    [HideInInspector] public Notif baseObjectNotif;
    [HideInInspector] public Transform persoNotifHolder;
    [HideInInspector] public Transform objectNotifHolder;
    
    // WATERMARK
    [HideInInspector] public TextMeshPro textFiligrane1;
    [HideInInspector] public TextMeshPro textFiligrane2;
    [HideInInspector] public TextMeshPro textFiligrane3;
    
    // TUTO
    public Tuto tuto;
    
    // RATIO
    [HideInInspector] public float ratio;
    [HideInInspector] public EscapeMenu escapeMenu;
    /// <summary>
    /// Captured once in Init from the authored local positions, before SetToResolution moves the
    /// buttons. Every later resize starts again from these values, so repeated calls do not
    /// compound the scaling.
    /// </summary>
    [HideInInspector] private Vector3 baseTopRightPosition;
    [HideInInspector] private Vector3 baseButtonRotatePosition;
    
    /// <summary>
    /// SetToResolution writes only the x component of these reference positions. Each placed object
    /// keeps its own y and z.
    /// </summary>
    [HideInInspector] public Vector3 refTopRightPosition;
    [HideInInspector] public Vector3 refTopLeftPosition;
    [HideInInspector] public Vector3 refButtonRotatePositionLeft;
    [HideInInspector] public Vector3 refButtonRotatePositionRight;
    
    /// <summary>
    /// True only during the 0.85 s window that AnimTimerObjectNotif opens. CheckShowPersoNotif
    /// shows object notifications only while it is true, and both hide methods reset it to false.
    /// </summary>
    [HideInInspector] public bool shouldShowObjectNotif;
    
    /// <summary>
    /// Read by GetMainColor, which falls back to the "Base" key, so the dictionary needs a "Base"
    /// entry.
    /// </summary>
    public Dictionary<string, Color> dicoColor;
    
    private EndDemoScreen endDemoScreen;
    
    // OVERLAY
    private SpriteRenderer backOverlay;
    private Collider colOverlay;
    private TextMeshPro textLoading;
    /// <summary>
    /// Gates CheckShowMiniBulle in LateUpdate and is cleared whenever the focus view finishes
    /// hiding.
    /// </summary>
    [HideInInspector] public bool onFocus;

    private SettingsMenu settingsMenu;

    private SkipButton buttonSkip;
    
    /// <summary>
    /// Snapshots taken once in Init. FindObjectsOfType returns only active objects, so renderers
    /// and texts created or activated later (tokens, focus instances, the end-demo screen) are
    /// never scanned.
    /// </summary>
    private SpriteRenderer[] allSpriteRenderers;
    private TMP_Text[] allTexts;
    [HideInInspector] public bool isTablet = false;

    private SpriteRenderer symbolLoading;
    private Transform loadingCont;
    /// <summary>
    /// While onLoading is true, the AnimLoading pulse loop keeps running. Every start first stops
    /// the previous coroutine and kills the "FadeSymbolLoading" tweens, so only one pulse drives
    /// the symbol at a time.
    /// </summary>
    private Coroutine coroutineLoading;
    private bool onLoading;
    
    public void Init()
    {
        // Activated first because Unity will not start a coroutine on an inactive object, and
        // StartCoroutine is called later in this method.
        gameObject.SetActive(true);
        
        // Every lookup uses an exact child name or path. If a child is renamed or missing, Find
        // returns null and the GetComponent call throws.
        buttonRotateLeft = transform.Find("ButtonRotateLeft").GetComponent<HUDButton>();
        buttonRotateRight = transform.Find("ButtonRotateRight").GetComponent<HUDButton>();
        
        dialogBox = transform.Find("DialogBox").GetComponent<DialogBox>();
        
        buttonScene = transform.Find("ButtonScene").GetComponent<HUDButton>();
        buttonObj = transform.Find("ButtonObj").GetComponent<HUDButton>();
        buttonPause = transform.Find("ButtonPause").GetComponent<HUDButton>();

        miniBulle = transform.Find("MiniBulle").GetComponent<MiniBulle>();

        persoNotifHolder = transform.Find("PersoNotifHolder");
        objectNotifHolder = transform.Find("ObjectNotifHolder");
        
        // The notification templates live under their holders, so the holders have to be resolved
        // first.
        basePersoNotif = persoNotifHolder.Find("BasePersoNotif").GetComponent<Notif>();
        baseObjectNotif = objectNotifHolder.Find("BaseObjectNotif").GetComponent<Notif>();

        tuto = transform.Find("Tuto").GetComponent<Tuto>();

        escapeMenu = transform.Find("EscapeMenu").GetComponent<EscapeMenu>();

        // The same overlay background supplies the collider, which blocks input while the overlay
        // is shown, and the sprite that is faded.
        colOverlay = transform.Find("Overlay/Background").GetComponent<Collider>();
        backOverlay = transform.Find("Overlay/Background").GetComponent<SpriteRenderer>();
        loadingCont = transform.Find("Overlay/LoadingCont");
        textLoading = transform.Find("Overlay/LoadingCont/Loading").GetComponent<TextMeshPro>();
        symbolLoading = transform.Find("Overlay/LoadingCont/LoadingSymbol").GetComponent<SpriteRenderer>();
        
        textFiligrane1 = transform.Find("TextFiligrane1").GetComponent<TextMeshPro>();
        textFiligrane2 = transform.Find("TextFiligrane2").GetComponent<TextMeshPro>();
        textFiligrane3 = transform.Find("TextFiligrane3").GetComponent<TextMeshPro>();

        buttonSkip = transform.Find("SkipCinematic").GetComponent<SkipButton>();

        settingsMenu = transform.Find("SettingsMenu").GetComponent<SettingsMenu>();
        // Each panel is initialised while this object is active; the end-demo screen is
        // deactivated only after its Init.
        settingsMenu.Init();
        
        endDemoScreen = transform.Find("EndDemo").GetComponent<EndDemoScreen>();
        endDemoScreen.Init();
        endDemoScreen.gameObject.SetActive(false);
        
        // The same aspect rule as SetToResolution, which runs later.
        isTablet = ((float) Screen.width) / ((float)Screen.height) <= 1.6f;
        // On phone-shaped screens (wider than 1.6), the dialog box is moved down to y = -3.8 and
        // scaled by 1.3. Tablets and desktop keep the authored layout. R.get.mobile applies the
        // phone layout outside mobile platforms as well.
        if (Application.isMobilePlatform || R.get.mobile)
        {
            if (!isTablet)
            {
                dialogBox.transform.localPosition = new Vector3(dialogBox.transform.localPosition.x, -3.8f, dialogBox.transform.localPosition.z);
                dialogBox.transform.localScale = Vector3.one * 1.3f;
            }
        }

        escapeMenu.Init();
        buttonRotateLeft.Init();
        buttonRotateRight.Init();
        dialogBox.Init();
        buttonScene.Init();
        buttonObj.Init();
        buttonPause.Init();
        tuto.Init();
        miniBulle.Init();
        buttonSkip.Init();
        // The skip button is wired after its own Init; a click goes through ClickButtonSkip to the
        // cutscene's Skip.
        buttonSkip.callback.AddListener(ClickButtonSkip);
        
        mindMode = transform.Find("MindMode").GetComponent<MindMode>();
        mindMode.Init();
        
        objMenu = transform.Find("ObjMenu").GetComponent<ObjectiveMenu>();
        objMenu.Init();
        
        credits = transform.Find("Credits").GetComponent<Credits>();
        credits.Init();
        
        listGlobalTokens = new List<Token>();
        listCharTokens = new List<Token>();

        var focusRoot = transform.Find("Focus");
        focusHolder = focusRoot.Find("FocusHolder");
        backFocus = focusRoot.Find("Background").GetComponent<SpriteRenderer>();
        backFocusButton = focusRoot.Find("Background").GetComponent<UIButton>();
        // The focus background button is initialised and then deactivated, so clicks on it do
        // nothing until AnimShowFocus activates it.
        backFocusButton.Init();
        backFocusButton.Deactivate();

        // Captured here because SetToResolution, called next, overwrites the x of these same
        // buttons.
        baseTopRightPosition = buttonScene.transform.localPosition;
        baseButtonRotatePosition = buttonRotateRight.transform.localPosition;
        
        SetToResolution();
        
        // Taken after all child Init calls and after the end-demo screen was deactivated, so that
        // screen's renderers and texts are not in the snapshot.
        allSpriteRenderers = FindObjectsOfType<SpriteRenderer>();
        allTexts = FindObjectsOfType<TMP_Text>();
        StartCoroutine(DisableInvisibleSpritesAndTexts());
        
        // Leaves the HUD empty apart from the pause button, which HideHUD does not touch. ShowHUD
        // later brings the other buttons back.
        HideInstantFocus();
        HideMiniBulle();

        HideButtonSkip();
        
        HideHUD();
    }

    /// <summary>
    /// Loops forever, alternating one pass over the sprite snapshot and one over the text snapshot.
    /// A renderer or text is disabled only if it is enabled, its alpha is exactly 0, and no DOTween
    /// tween is playing on it. Nothing here re-enables anything, so code that fades an element back
    /// in must set enabled to true itself, as ShowOverlay and AnimShowFocus do.
    /// </summary>
    IEnumerator DisableInvisibleSpritesAndTexts()
    {
        while (true)
        {
            for (int i = 0; i < allSpriteRenderers.Length; i++)
            {
                SpriteRenderer spriteRenderer = allSpriteRenderers[i];

                // With the second argument set to true, IsTweening counts only tweens that are
                // playing. A paused fade on a transparent sprite does not stop it from being
                // disabled.
                if (spriteRenderer.enabled && U.GetAlpha(spriteRenderer) == 0 && !DOTween.IsTweening(spriteRenderer, true))
                {
                    spriteRenderer.enabled = false;
                }

                if (i % invisibleChecksPerFrame == 0)
                {
                    yield return null;
                }
            }
            
            for (int i = 0; i < allTexts.Length; i++)
            {
                TMP_Text tmpText = allTexts[i];

                if (tmpText.enabled && tmpText.alpha == 0 && !DOTween.IsTweening(tmpText, true))
                {
                    tmpText.enabled = false;
                }

                if (i % invisibleChecksPerFrame == 0)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the x positions of the corner and rotate buttons for the current screen. Each
    /// base x is scaled by the aspect ratio relative to 16:9 and then pulled inward by the
    /// safe-area inset on its side. Menus and any current focus then get their own SetOnResolution.
    /// </summary>
    public void SetToResolution()
    {
        var targetAspect = 16f / 9f;
        
        var aspectSR = ((float) Screen.width) / ((float)Screen.height);
        var safeArea = Screen.safeArea;
        // Safe-area insets as fractions of the screen width. For example, a 2400-wide screen with
        // safeArea.x = 100 and width = 2200 gives 100/2400 ≈ 0.042 on the left and (2400 −
        // 2300)/2400 ≈ 0.042 on the right.
        var safeAreaLeft = safeArea.x / Screen.width;
        var safeAreaRight = (Screen.width - (safeArea.x + safeArea.width)) / Screen.width;

        // With this threshold, 4:3 (1.33) and 16:10 (1.6) count as tablet, while 16:9 (1.78) does
        // not.
        if(aspectSR <= 1.6f)
        {
            isTablet = true;
        }
        else
        {
            isTablet = false;
        }
        
        // The aspect is capped at this value, so screens wider than it place the buttons as if
        // they had exactly this aspect.
        aspectSR = Mathf.Min(aspectSR, 2.3888887596f);
        // Examples: 1920×1080 gives 1.778/1.778 = 1.0, 2400×1080 gives 2.222/1.778 = 1.25, and
        // 1024×768 gives 1.333/1.778 = 0.75.
        ratio = aspectSR / targetAspect;

        if (isTablet)
        {
            // On tablets, the corner buttons are pulled in by an extra 4.5% and the rotate buttons
            // by 6% before the ratio scaling. The left positions mirror the right ones by negating
            // x around the HUD's centre.
            refTopRightPosition.x = baseTopRightPosition.x * 0.955f;
            refTopLeftPosition.x = -baseTopRightPosition.x * 0.955f;
            refButtonRotatePositionRight.x = baseButtonRotatePosition.x * 0.94f;
            refButtonRotatePositionLeft.x = -baseButtonRotatePosition.x * 0.94f;
        }
        else
        {
            refTopRightPosition.x = baseTopRightPosition.x;
            refTopLeftPosition.x = -baseTopRightPosition.x;
            refButtonRotatePositionRight.x = baseButtonRotatePosition.x;
            refButtonRotatePositionLeft.x = -baseButtonRotatePosition.x;
        }
        
        // Worked example: base x = 8 with ratio 1.25 gives 10, and a right inset of 0.05 then
        // gives 10 − 0.5 = 9.5. Subtracting inset × x moves a value toward zero whatever its sign,
        // so a left value of −10 becomes −9.5.
        refTopRightPosition.x *= ratio;
        refTopRightPosition.x -= safeAreaRight * refTopRightPosition.x;
        
        refTopLeftPosition.x *= ratio;
        refTopLeftPosition.x -= safeAreaLeft * refTopLeftPosition.x;
        
        refButtonRotatePositionRight.x *= ratio;
        refButtonRotatePositionRight.x -= safeAreaRight * refButtonRotatePositionRight.x;
        
        refButtonRotatePositionLeft.x *= ratio;
        refButtonRotatePositionLeft.x -= safeAreaLeft * refButtonRotatePositionLeft.x;
        
        // The scene and objective buttons share the top-right column; the pause button takes the
        // mirrored top-left column.
        buttonScene.transform.localPosition = new Vector3(refTopRightPosition.x, buttonScene.transform.localPosition.y, buttonScene.transform.localPosition.z);
        buttonObj.transform.localPosition = new Vector3(refTopRightPosition.x, buttonObj.transform.localPosition.y, buttonObj.transform.localPosition.z);
        
        buttonPause.transform.localPosition = new Vector3(refTopLeftPosition.x, buttonPause.transform.localPosition.y, buttonPause.transform.localPosition.z);
        
        buttonRotateRight.transform.localPosition = new Vector3(refButtonRotatePositionRight.x, buttonRotateRight.transform.localPosition.y, buttonRotateRight.transform.localPosition.z);
        buttonRotateLeft.transform.localPosition = new Vector3(refButtonRotatePositionLeft.x, buttonRotateLeft.transform.localPosition.y, buttonRotateLeft.transform.localPosition.z);

        
        // The skip button is shifted left by half its textWidth. ShowButtonSkip repeats the same
        // placement each time the button is shown.
        buttonSkip.transform.localPosition = new Vector3(refTopRightPosition.x - buttonSkip.textWidth/2, buttonSkip.transform.localPosition.y, buttonSkip.transform.localPosition.z);
        loadingCont.transform.localPosition = new Vector3(refTopRightPosition.x, loadingCont.transform.localPosition.y, loadingCont.transform.localPosition.z);
        
        textFiligrane1.transform.localPosition = new Vector3(refTopRightPosition.x, textFiligrane1.transform.localPosition.y, textFiligrane1.transform.localPosition.z);
        textFiligrane2.transform.localPosition = new Vector3(refTopRightPosition.x, textFiligrane2.transform.localPosition.y, textFiligrane2.transform.localPosition.z);
        textFiligrane3.transform.localPosition = new Vector3(refTopRightPosition.x, textFiligrane3.transform.localPosition.y, textFiligrane3.transform.localPosition.z);

        // Phone-shaped screens on mobile get a 3.4 watermark font size; no other branch here sets
        // it.
        if (Application.isMobilePlatform || R.get.mobile)
        {
            if (!isTablet)
            {
                textFiligrane1.fontSize = 3.4f;
                textFiligrane2.fontSize = 3.4f;
                textFiligrane3.fontSize = 3.4f;
            }
        }
        
        mindMode.SetOnResolution();
        objMenu.SetOnResolution();
        settingsMenu.SetOnResolution();
        credits.SetOnResolution();

        // Layout is forwarded only when a focus view exists.
        if (currentFocus != null)
        {
            currentFocus.SetOnResolution();
        }
    }
    
    // CONTROL
    public void ClickPreviousPlan()
    {
        // When the scene's dolly is inverted, the previous and next plans are swapped, so the
        // on-screen direction of each button still matches the camera's movement.
        if (R.get.level.currentScene.invertedDolly == false)
        {
            R.get.level.currentScene.PreviousPlan();
        }
        else
        {
            R.get.level.currentScene.NextPlan();
        }
    }

    public void ClickNextPlan()
    {
        if (R.get.level.currentScene.invertedDolly == false)
        {
            R.get.level.currentScene.NextPlan();
        }
        else
        {
            R.get.level.currentScene.PreviousPlan();
        }
    }

    /// <summary>
    /// When the dolly is inverted, the two button references are swapped, so "right" always means
    /// the button that moves toward higher dolly positions. Each side is hidden at the end of an
    /// unlooped track, or when the neighbouring plan is null or not activated; otherwise it is
    /// shown.
    /// </summary>
    public void CheckShowHideButtonsRotate()
    {
        var rightButton = buttonRotateRight;
        var leftButton = buttonRotateLeft;
        if (R.get.level.currentScene.invertedDolly)
        {
            rightButton = buttonRotateLeft;
            leftButton = buttonRotateRight;
        }
        
        // Example: on an unlooped track with 4 waypoints, a cameraDollyPos of 3 is ≥ 3, so the
        // right button hides. On a looped track this end check never applies.
        if (R.get.level.currentScene.dollyTrack.m_Looped == false && R.get.level.currentScene.cameraDollyPos >= R.get.level.currentScene.dollyTrack.m_Waypoints.Length - 1)
        {
            rightButton.HideInstant();
        } 
        else if (R.get.level.currentScene.rightPlan == null ||  R.get.level.currentScene.rightPlan.activated == false)
        {
            rightButton.HideInstant();
        }
        else
        {
            if (shouldShowIntroRight)
            {
                shouldShowIntroRight = false;
                rightButton.ShowWithIntro();
            }
            else
            {
                rightButton.Show();
            }
        }

        // An exact comparison against the first position; on a looped track, only the plan check
        // can hide the left button.
        if (R.get.level.currentScene.dollyTrack.m_Looped == false && R.get.level.currentScene.cameraDollyPos == 0)
        {
            leftButton.HideInstant();
        }
        else if (R.get.level.currentScene.leftPlan == null || R.get.level.currentScene.leftPlan.activated == false)
        {
            leftButton.HideInstant();
        }
        else
        {
            if (shouldShowIntroLeft)
            {
                shouldShowIntroLeft = false;
                leftButton.ShowWithIntro();
            }
            else
            {
                leftButton.Show();
            }
        }
    }

    /// <summary>
    /// Hides the rotate, scene and objective buttons; the pause button stays visible.
    /// </summary>
    public void HideHUD()
    {
        buttonRotateLeft.SimpleHide();
        buttonRotateRight.SimpleHide();
        
        HideButtonScene();
        HideButtonObj();
    }

    /// <summary>
    /// Re-runs the visibility checks instead of showing everything, so the rotate and scene buttons
    /// come back only where the current scene allows them.
    /// </summary>
    public void ShowHUD()
    {
        CheckShowHideButtonsRotate();
        CheckShowButtonScene();
        ShowButtonObj();
        ShowButtonPause();
    }

    public void HideButtonSkip()
    {
        buttonSkip.Hide();
    }
    
    public void ShowButtonSkip()
    {
        buttonSkip.Show();
        
        buttonSkip.transform.localPosition = new Vector3(refTopRightPosition.x - buttonSkip.textWidth/2, buttonSkip.transform.localPosition.y, buttonSkip.transform.localPosition.z);
    }
        
    // DIALOG
    public void ShowDialog(string id, bool token = false)
    {
        // A line whose token action is Add always displays as a token line, whatever the caller
        // passed.
        var line = R.get.textManager.GetLine(id);
        
        if (line.tokenAction == TokenActionType.Add)
        {
            token = true;
        }

        if (DebugMenu.DEBUG_LOG)
        {
            Debug.Log("DIALOG = "+id + "   Line = "+line.GetText());
        }

        // The perso value "NONE" marks a line with no speaker. Such lines go to ShowSpecial, with
        // no name, portrait or colour.
        if (line.perso != "NONE")
        {
            Sprite persoPortrait;
            string persoName;
            Color persoColor;
            
            // ERROR CHECK
            try
            {
                // If the speaker key is missing from dicoCharacters (or its entry fails), the
                // exception is caught and the line is still shown, with tempPortrait, "Missing
                // Name" and red.
                persoPortrait = R.get.level.currentScene.dicoCharacters[line.perso].persoPortrait;
                persoName = R.get.level.currentScene.dicoCharacters[line.perso].GetFullName();
                persoColor = R.get.level.currentScene.dicoCharacters[line.perso].persoColor;
            
            }
            catch
            {
                Debug.Log("<color=red>ERROR: </color> Check line '"+id+"'");
                persoPortrait = tempPortrait;
                persoName = "Missing Name";
                persoColor = Color.red;
            }

            // isToken is set before Show so that Show can read it.
            dialogBox.isToken = token;
            dialogBox.Show(persoName, line.GetText(), line.ID, persoPortrait, persoColor, line.isVO, line.perso);

        }
        else
        {
            dialogBox.ShowSpecial(line.GetText(), line.ID);
        }
    }

    /// <summary>
    /// The mini bubble is hidden together with the dialog box.
    /// </summary>
    public void HideDialog()
    {
        dialogBox.HideInstant();
        HideMiniBulle();
    }
    
    // MAP
    public void ClickButtonScene()
    {
        R.get.level.map.Show(null);
    }

    /// <summary>
    /// Shows the scene button only when at least two scenes are activated. With fewer, the button
    /// is left in whatever state it is already in; this method never hides it.
    /// </summary>
    public void CheckShowButtonScene()
    {
        var count = 0;
        foreach (var scene in R.get.level.listScenes)
        {
            if (scene.activated)
            {
                count++;
            }
        }

        if (count >= 2)
        {
            buttonScene.Show();
        }
    }

    public void ShowButtonScene()
    {
        buttonScene.Show();
    }

    public void HideButtonScene()
    {
        buttonScene.Hide();
    }
    
    public void ShowButtonObj()
    {
        buttonObj.Show();
    }

    public void HideButtonObj()
    {
        buttonObj.Hide();
    }
    
    public void ShowButtonPause()
    {
        buttonPause.Show();
    }

    public void HideButtonPause()
    {
        buttonPause.Hide();
    }
    
    public void HideInstantButtonScene()
    {
        buttonScene.HideInstant();
    }

    // MIND MODE
    public void ShowMindMode(InteractiveCharacter character)
    {
        // The full entry notifies the scene and freezes level actions before enabling the
        // perspective camera. ShowMindModeQuick skips both of those steps.
        R.get.level.currentScene.OnEnterMindMode();
        R.get.level.FreezeActions();

        R.get.cameraManager.cameraPerspective.enabled = true;
        
        mindMode.Show(character);
    }
    
    public void ShowMindModeQuick(InteractiveCharacter character)
    {
        R.get.cameraManager.cameraPerspective.enabled = true;
        mindMode.ShowQuick(character);
    }
    
    // OBJ MENU
    public void ClickButtonObj()
    {
        // Opening the objective menu freezes camera movement and level actions and hides the HUD.
        // ClickCloseObj undoes each of these, in roughly reverse order.
        tuto.Hide();
        R.get.cameraManager.FreezeMove();
        R.get.level.FreezeActions();
        R.get.ui.HideHUD();
        objMenu.Show();
    }
    
    public void ClickCloseObj()
    {
        objMenu.Hide();
        R.get.ui.ShowHUD();
        R.get.cameraManager.AllowMove();
        R.get.level.AllowActions();
    }
    
    // FOCUS
    public void ShowFocus(Focus focus, InteractiveObject obj, bool canQuit = false)
    {
        // A copy of the prefab is placed at the local origin of focusHolder and initialised with
        // the object before the show animation starts.
        currentFocus = Instantiate(focus);
        currentFocus.transform.parent = focusHolder;
        currentFocus.transform.localPosition = Vector3.zero;
        currentFocus.Init(obj);
        
        StartCoroutine(AnimShowFocus(canQuit));
    }

    /// <summary>
    /// Activates the background button and fades the backdrop from 0 to 0.5 over 0.25 s. The depth
    /// effect is applied on desktop only. After 0.2 s the focus content is shown, while the
    /// backdrop is still finishing its fade.
    /// </summary>
    private IEnumerator AnimShowFocus(bool canQuit = false)
    {
        backFocusButton.noClick = false;
        backFocusButton.Activate();
        backFocus.enabled = true;
        U.SetAlpha(backFocus, 0);
        backFocus.DOFade(0.5f, 0.25f).SetEase(Ease.OutQuad);
        if (!Application.isMobilePlatform && !R.get.mobile)
        {
            R.get.postProcess.ShowDepth();
        }
        yield return new WaitForSeconds(0.2f);
        currentFocus.Show(canQuit);
    }

    /// <summary>
    /// Immediate counterpart of AnimHideFocus. Depth is removed only in the LEVEL state and only
    /// off mobile.
    /// </summary>
    public void HideInstantFocus()
    {
        backFocusButton.Deactivate();
        backFocus.enabled = false;
        U.SetAlpha(backFocus, 0);
        onFocus = false;
        if (!Application.isMobilePlatform && !R.get.mobile)
        {
            if (R.get.state == GameState.LEVEL)
            {
                R.get.postProcess.HideDepth();
            }
        }

        if (currentFocus != null)
        {
            Destroy(currentFocus.gameObject);
        }
    }

    public void HideFocus()
    {
        StartCoroutine(AnimHideFocus());
    }
    
    private IEnumerator AnimHideFocus()
    {
        // The focus being hidden; one shown during the waits below keeps its background.
        Focus focus = currentFocus;
        if (focus != null)
        {
            focus.Hide();
        }
        
        // Timeline: the focus hides at 0 s, the backdrop starts its 0.15 s fade at 0.05 s and
        // finishes at 0.2 s, and the cleanup below runs at 0.25 s.
        yield return new WaitForSeconds(0.05f);
        backFocus.DOFade(0, 0.15f).SetEase(Ease.InQuad);
        if (!Application.isMobilePlatform && !R.get.mobile)
        {
            if (R.get.state == GameState.LEVEL)
            {
                R.get.postProcess.HideDepth();
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (currentFocus == focus)
        {
            backFocusButton.Deactivate();
            backFocus.enabled = false;
            onFocus = false;
        }
        if (focus != null)
        {
            Destroy(focus.gameObject);
        }
    }
    
    /// <summary>
    /// Both of these calls do nothing when no focus view exists.
    /// </summary>
    public void AllowQuitFocus()
    {
        if (currentFocus != null)
        {
            currentFocus.ShowQuit();
        }
    }
    
    public void HideQuitFocus()
    {
        if (currentFocus != null)
        {
            currentFocus.HideQuit();
        }
    }

    public void BackgroundFocus()
    {
        
    }

    /// <summary>
    /// The interaction manager is told about the quit before the hide animation starts.
    /// </summary>
    public void ButtonCloseFocus()
    {
        R.get.interactionManager.HasQuitFocus();
        HideFocus();
    }
    
    // TOKENS
    public void AddNewToken(Token tokenBase)
    {
        StartCoroutine(AnimAddNewToken(tokenBase));
    }

    /// <summary>
    /// Timeline: wait 0.3 s; spawn at screen centre, 1 unit lower; grow from 0.3 to 1.3 in 0.3 s;
    /// rise 1.75 units over 1.15 s. After 2 s, Hide is called; 0.09 s later the token shrinks to
    /// 0.5 over 0.275 s, and it is destroyed 0.3 s after that, about 2.69 s in total.
    /// </summary>
    IEnumerator AnimAddNewToken(Token tokenBase)
    {
        yield return new WaitForSeconds(0.3f);
        
        var newToken = Instantiate(tokenBase).GetComponent<Token>();
        newToken.transform.name = tokenBase.transform.name;
        newToken.transform.parent = R.get.ui.transform;
        // The screen centre is converted through the UI camera, and z is set to 0 so the token
        // sits on the UI plane.
        var screenPos = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        worldPos.z = 0;
        worldPos.y -= 1.0f;
        newToken.transform.position = worldPos;
        newToken.transform.localScale = Vector3.one * 0.3f;
        newToken.Init(null);
        newToken.ShowAsDummy();
        newToken.transform.DOScale(1.3f, 0.3f).SetEase(Ease.OutBack);
        newToken.transform.DOMoveY(newToken.transform.position.y + 1.75f, 1.15f, false).SetEase(Ease.OutQuad);
        R.get.audio.UnlockToken();
        
        yield return new WaitForSeconds(2f);
        
        newToken.Hide();
        
        yield return new WaitForSeconds(0.09f);
        
        newToken.transform.DOScale(Vector3.one * 0.5f, 0.275f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.3f);
        
        Destroy(newToken.gameObject);
    }
    
    public void AddNewTokenFromScene(Token tokenBase, Transform baseObject)
    {
        StartCoroutine(AnimAddNewTokenFromScene(tokenBase, baseObject));
    }

    /// <summary>
    /// Starts with no delay from the object's on-screen position, taken through the main camera and
    /// converted back through the UI camera. It holds for 1.35 s instead of 2 s, with a smaller 1.1
    /// scale and a 1.5 rise over 0.6 s.
    /// </summary>
    IEnumerator AnimAddNewTokenFromScene(Token tokenBase, Transform baseObject)
    {
        var newToken = Instantiate(tokenBase).GetComponent<Token>();
        newToken.transform.name = tokenBase.transform.name;
        newToken.transform.parent = R.get.ui.transform;
        var screenPos = R.get.cameraManager.cameraMain.WorldToScreenPoint(baseObject.position);
        var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        // The y value is capped at 101.75 before the 1-unit lift, so the token never starts above
        // 102.75.
        worldPos.y = Mathf.Min(101.75f, worldPos.y);
        worldPos.y += 1.0f;
        newToken.transform.position = worldPos;
        newToken.transform.localScale = Vector3.one * 0.3f;
        newToken.Init(null);
        newToken.ShowAsDummy();
        newToken.transform.DOScale(1.1f, 0.3f).SetEase(Ease.OutBack);
        newToken.transform.DOMoveY(newToken.transform.position.y + 1.5f, 0.6f, false).SetEase(Ease.OutQuad);
        R.get.audio.UnlockToken();
        
        yield return new WaitForSeconds(1.35f);
        
        newToken.Hide();
        
        yield return new WaitForSeconds(0.09f);
        
        newToken.transform.DOScale(Vector3.one * 0.5f, 0.275f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.3f);
        
        Destroy(newToken.gameObject);
    }
    
    public void AddNewTokenShard(Token tokenBase, int shardID)
    {
        StartCoroutine(AnimAddNewTokenShard(tokenBase, shardID));
    }
    
    /// <summary>
    /// Same timeline as AnimAddNewToken, but shows one shard of the token and plays the shard
    /// unlock sound.
    /// </summary>
    IEnumerator AnimAddNewTokenShard(Token tokenBase, int shardID)
    {
        yield return new WaitForSeconds(0.3f);
        
        var newToken = Instantiate(tokenBase).GetComponent<Token>();
        newToken.transform.parent = R.get.ui.transform;
        newToken.transform.name = tokenBase.transform.name;
        var screenPos = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        worldPos.z = 0;
        worldPos.y -= 1.0f;
        newToken.transform.position = worldPos;
        newToken.transform.localScale = Vector3.one * 0.3f;
        newToken.Init(null);
        // totalShard is copied before ShowAsDummyShard, so the copy knows how many pieces make up
        // the whole token.
        newToken.totalShard = tokenBase.totalShard;
        newToken.ShowAsDummyShard(shardID, false);
        newToken.transform.DOScale(1.3f, 0.3f).SetEase(Ease.OutBack);
        newToken.transform.DOMoveY(newToken.transform.position.y + 1.75f, 1.15f, false).SetEase(Ease.OutQuad);
        R.get.audio.UnlockTokenShard();
        yield return new WaitForSeconds(2f);
        
        newToken.Hide();
        
        yield return new WaitForSeconds(0.09f);
        
        newToken.transform.DOScale(Vector3.one * 0.5f, 0.275f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.3f);
        
        Destroy(newToken.gameObject);
    }
    
    public void AddNewTokenShardFromScreenPosition(Token tokenBase, int shardID, Vector3 screenPos)
    {
        StartCoroutine(AnimAddNewTokenShardFromScreenPosition(tokenBase, shardID, screenPos));
    }
    
    /// <summary>
    /// Starts with no delay from a caller-supplied screen position, lifted by 0.25. It uses the
    /// shorter 1.35 s hold.
    /// </summary>
    IEnumerator AnimAddNewTokenShardFromScreenPosition(Token tokenBase, int shardID, Vector3 screenPos)
    {
        var newToken = Instantiate(tokenBase).GetComponent<Token>();
        newToken.transform.name = tokenBase.transform.name;
        newToken.transform.parent = R.get.ui.transform;
        Vector3 worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        worldPos.z = 0;
        worldPos.y += 0.25f; 
        newToken.transform.position = worldPos;
        newToken.transform.localScale = Vector3.one * 0.3f;
        newToken.Init(null);
        newToken.totalShard = tokenBase.totalShard;
        newToken.ShowAsDummyShard(shardID, false);
        newToken.transform.DOScale(1.1f, 0.3f).SetEase(Ease.OutBack);
        newToken.transform.DOMoveY(newToken.transform.position.y + 1.5f, 0.6f, false).SetEase(Ease.OutQuad);
        R.get.audio.UnlockTokenShard();
        
        yield return new WaitForSeconds(1.35f);
        
        newToken.Hide();
        
        yield return new WaitForSeconds(0.09f);
        
        newToken.transform.DOScale(Vector3.one * 0.5f, 0.275f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.3f);
        
        Destroy(newToken.gameObject);
    }
    
    public void AddNewTokenFromShard(Token tokenBase)
    {
        StartCoroutine(AnimAddNewTokenFromShard(tokenBase));
    }

    /// <summary>
    /// Spawns every shard in turn at screen centre, 0.45 s apart, then turns them white and swaps
    /// them for one full token that fades to colour, holds for 1.7 s, and shrinks away. Example
    /// with 3 shards: sounds UnlockTokenShard1 to UnlockTokenShard3 play over 1.35 s, followed by
    /// 0.55 s, then 0.3 s before the swap.
    /// </summary>
    IEnumerator AnimAddNewTokenFromShard(Token tokenBase)
    {
        var listTokenShards = new List<Token>();

        // An object named "TokenFlame" is forced to 3 shards. The value is written onto the passed
        // token itself, so it stays set after this call.
        if (tokenBase.name == "TokenFlame")
        {
            tokenBase.totalShard = 3;
        }
        
        for (int i = 0; i < tokenBase.totalShard; i++)
        {
            var token = Instantiate(tokenBase).GetComponent<Token>();
            token.transform.name = tokenBase.transform.name;
            token.transform.parent = R.get.ui.transform;
            token.transform.localScale = Vector3.one * 0.3f;
            var screenPos = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
            worldPos.z = 0;
            token.transform.position = worldPos;
            token.Init(null);
            token.totalShard = tokenBase.totalShard;
            token.ShowAsDummyShard(i, true);
            token.transform.DOScale(1.25f, 0.3f).SetEase(Ease.OutBack);
            listTokenShards.Add(token);

            R.get.audio.Play("UnlockTokenShard"+(i+1));

            yield return new WaitForSeconds(0.45f);
        }

        yield return new WaitForSeconds(0.55f);
        
        // Every shard tweens to white and settles at 0.95 scale, ready for the full token to
        // replace it.
        for (int i = 0; i < tokenBase.totalShard; i++)
        {
            listTokenShards[i].TweenToWhite();
            listTokenShards[i].transform.DOScale(0.95f, 0.3f).SetEase(Ease.InOutQuad);
        }
        
        yield return new WaitForSeconds(0.3f);

        var fullToken = Instantiate(tokenBase).GetComponent<Token>();
        fullToken.transform.name = tokenBase.transform.name;
        fullToken.transform.parent = R.get.ui.transform;
        // Every shard was placed at the same centre point, so the full token copies the scale and
        // position of shard 0. This needs totalShard to be at least 1.
        fullToken.transform.localScale = listTokenShards[0].transform.localScale;
        fullToken.transform.localPosition = listTokenShards[0].transform.localPosition;
        fullToken.Init(null);
        fullToken.ShowAsDummyWhiteInstant();

        for (int i = 0; i < tokenBase.totalShard; i++)
        {
            listTokenShards[i].HideInstant();
        }
        
        fullToken.transform.DOScale(1.5f, 0.35f).SetEase(Ease.OutBack);
        fullToken.FadeToColor();
        R.get.audio.Play("UnlockToken1");
        
        yield return new WaitForSeconds(1.7f);
        
        fullToken.Hide();
        
        yield return new WaitForSeconds(0.09f);
        
        fullToken.transform.DOScale(Vector3.one * 0.5f, 0.275f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.3f);
        
        Destroy(fullToken.gameObject);

        for (int i = 0; i < tokenBase.totalShard; i++)
        {
            Destroy(listTokenShards[i].gameObject);
        }

        listTokenShards = new List<Token>();
    }
    
    public void ClickCloseMindMode()
    {
        mindMode.Close();
    }
    
    /// <summary>
    /// Acts as a toggle. An open menu is hidden and the mind-mode perspective content is restored;
    /// a closed menu is shown and that content is hidden. The quit and language buttons call this
    /// from inside the open menu, so for them it closes the menu.
    /// </summary>
    public void ShowEscapeMenu()
    {
        if (escapeMenu.isOn)
        {
            escapeMenu.Hide();
            if (mindMode.isOn)
            {
                mindMode.ShowPerspectiveContent();
            }

            return;
        }

        escapeMenu.Show();
        if (mindMode.isOn)
        {
            mindMode.HidePerspectiveContent();
        }
    }
    
    public void ClickButtonBackToMenu()
    {
        // Starts loading "MainMenu" asynchronously and returns without waiting for it.
        SceneManager.LoadSceneAsync("MainMenu");
    }
    
    public void ClickButtonQuitGame()
    {
        R.get.QuitGame();
    }

    public void ClickButtonQuitEscapeMenu()
    {
        ShowEscapeMenu();
    }
    
    /// <summary>
    /// The language is set before the menu closes.
    /// </summary>
    public void ClickButtonFR()
    {
        R.get.textManager.lang = SystemLanguage.French;
        ShowEscapeMenu();
    }
    
    public void ClickButtonEN()
    {
        R.get.textManager.lang = SystemLanguage.English;
        ShowEscapeMenu();
    }

    /// <summary>
    /// Example: GetMainColor("Unknown") returns dicoColor["Base"]. If "Base" is also missing, the
    /// indexer throws.
    /// </summary>
    public Color GetMainColor(string idColor = "Base")
    {
        if (dicoColor.ContainsKey(idColor))
        {
            return dicoColor[idColor];
        }

        return dicoColor["Base"];
    }

    /// <summary>
    /// Each GoTo method opens a fixed store address with Application.OpenURL. GoToWishlist and
    /// GoToSteam open the same address.
    /// </summary>
    public void GoToWishlist()
    {
        Application.OpenURL("https://store.example/app/game/");
    }

    public void GoToSteam()
    {
        Application.OpenURL("https://store.example/app/game/");
    }

    public void GoToIOS()
    {
        Application.OpenURL("https://apps.example/app/game");
    }

    public void GoToAndroid()
    {
        Application.OpenURL("https://play.example/store/apps/details?id=com.example.game");
    }

    public void GoToSwitch()
    {
        Application.OpenURL("https://console.example/games/detail/game-switch/");
    }

    /// <summary>
    /// Activated before Show because Init leaves this screen inactive.
    /// </summary>
    public void ShowEndDemo()
    {
        endDemoScreen.gameObject.SetActive(true);
        endDemoScreen.Show();
    }
    
    // OVERLAY
    public void ShowOverlay(bool loading = true, float duration = 0.45f)
    {
        // With the default duration of 0.45, the loading text and symbol begin their 0.15 s
        // fade-in at 0.40 s and finish at 0.55 s. The pulse coroutine is delayed by 0.40 + 0.15 =
        // 0.55 s, so it starts once the fade-in is done.
        if (loading)
        {
            textLoading.text = R.get.textManager.GetText("Loading_Loading");
            textLoading.enabled = true;
            textLoading.DOFade(1, 0.15f).SetEase(Ease.OutQuad).SetDelay(duration - 0.05f);

            symbolLoading.enabled = true;
            symbolLoading.DOFade(1, 0.15f).SetEase(Ease.OutQuad).SetDelay(duration - 0.05f);

            onLoading = true;
            if (coroutineLoading != null)
            {
                StopCoroutine(coroutineLoading);
            }

            // Any previous pulse tween is killed so it cannot fight the new fade-in.
            DOTween.Kill("FadeSymbolLoading");
            coroutineLoading = StartCoroutine(AnimLoading(duration - 0.05f + 0.15f));
        }

        // The backdrop fades to full alpha over the duration, but its collider blocks input at
        // once.
        backOverlay.enabled = true;
        backOverlay.DOFade(1, duration).SetEase(Ease.InQuad);
        colOverlay.enabled = true;
    }
    
    public void HideOverlay(bool loading = true, float duration = 0.45f)
    {
        // The pulse loop is stopped first, so it cannot push the symbol back up while it fades
        // out.
        onLoading = false;
        if (coroutineLoading != null)
        {
            StopCoroutine(coroutineLoading);
        }
        DOTween.Kill("FadeSymbolLoading");
        
        if (loading)
        {
            textLoading.text = R.get.textManager.GetText("Loading_Loading");
            textLoading.DOFade(0, 0.3f).SetEase(Ease.InQuad);
            symbolLoading.DOFade(0, 0.3f).SetEase(Ease.InQuad);
        }
        else
        {
            textLoading.alpha = 0;
            U.SetAlpha(symbolLoading, 0);
        }
        backOverlay.DOFade(0, duration).SetEase(Ease.InQuad);
        // The collider is turned off at the start of the fade, so input returns while the backdrop
        // is still visible.
        colOverlay.enabled = false;
    }
    
    /// <summary>
    /// Recolours while keeping the current alphas, so it can be called in the middle of a fade. The
    /// text and symbol go white on the black backdrop, and the pulse starts at once with no delay.
    /// Without loading, only the text is made transparent; the symbol is not touched.
    /// </summary>
    public void SetOverlayBlack(bool loading = false)
    {
        if (loading)
        {
            textLoading.text = R.get.textManager.GetText("Loading_Loading");
            textLoading.color = U.WithAlpha(Color.white, textLoading.alpha);
            symbolLoading.color = U.WithAlpha(Color.white, U.GetAlpha(symbolLoading));

            onLoading = true;
            if (coroutineLoading != null)
            {
                StopCoroutine(coroutineLoading);
            }

            DOTween.Kill("FadeSymbolLoading");
            coroutineLoading = StartCoroutine(AnimLoading());
        }
        else
        {
            textLoading.color = U.WithAlpha(Color.white, 0);
        }
        
        // Only the colour changes; the backdrop's current alpha is kept.
        backOverlay.color = U.WithAlpha(Color.black, U.GetAlpha(backOverlay));
    }
    
    /// <summary>
    /// Mirror of SetOverlayBlack: a white backdrop with black loading text and symbol.
    /// </summary>
    public void SetOverlayWhite(bool loading = false)
    {
        if (loading)
        {
            textLoading.text = R.get.textManager.GetText("Loading_Loading");
            textLoading.color = U.WithAlpha(Color.black, textLoading.alpha);
            symbolLoading.color = U.WithAlpha(Color.black, U.GetAlpha(symbolLoading));

            onLoading = true;
            if (coroutineLoading != null)
            {
                StopCoroutine(coroutineLoading);
            }

            DOTween.Kill("FadeSymbolLoading");
            coroutineLoading = StartCoroutine(AnimLoading());
        }
        else
        {
            textLoading.color = U.WithAlpha(Color.black, 0);
        }
        
        backOverlay.color = U.WithAlpha(Color.white, U.GetAlpha(backOverlay));
    }
    
    // MINIBULLE
    public void ShowMiniBulle(string persoName)
    {
        miniBulle.SetOnCharacter(R.get.level.currentScene.dicoCharacters[persoName]);
    }
    
    public void HideMiniBulle()
    {
        miniBulle.Hide();
    }
    
    /// <summary>
    /// Places the bubble 0.4 units above the character's head anchor. The point is taken to screen
    /// space through the main camera and back through the UI camera. If reading the anchor throws,
    /// the world origin plus 0.4 is used instead.
    /// </summary>
    private void UpdateMiniBullePosition()
    {
        Vector3 anchorPos = Vector3.zero;
        
        // ERROR CHECK
        try
        {
            anchorPos = miniBulle.character.headAnchor.position;
        }
        catch
        { 
            Debug.Log("<color=red>ERROR: </color> Can't set minibulle on character '"+miniBulle.character.persoName+"'");
            anchorPos = Vector3.zero;
        }
        
        // The lift is added in world space before projection, so its on-screen size varies with
        // camera distance.
        anchorPos.y += 0.4f;
        var screenPos = R.get.cameraManager.cameraMain.WorldToScreenPoint(anchorPos);
        var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        miniBulle.transform.position = worldPos;
        miniBulle.SetVisible();
    }

    /// <summary>
    /// Same projection as the bubble, applied to a character's own notification.
    /// </summary>
    public void UpdatePersoNotifPosition(InteractiveCharacter perso)
    {
        Vector3 anchorPos = Vector3.zero;
        
        // ERROR CHECK
        try
        {
            anchorPos = perso.headAnchor.position;
        }
        catch
        { 
            Debug.Log("<color=red>ERROR: </color> Can't set notif on character '"+perso.persoName+"'");
            anchorPos = Vector3.zero;
        }

        anchorPos.y += 0.4f;
        var screenPos = R.get.cameraManager.cameraMain.WorldToScreenPoint(anchorPos);
        var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        perso.notif.transform.position = worldPos;
        perso.notif.SetVisible();
    }
    
    /// <summary>
    /// Objects are anchored on their own transform, lifted by 0.35 plus offsetNotif; for example,
    /// an offsetNotif of 0.2 gives 0.55.
    /// </summary>
    public void UpdateObjectNotifPosition(InteractiveObject obj)
    {
        Vector3 anchorPos = Vector3.zero;
        
        // ERROR CHECK
        try
        {
            anchorPos = obj.transform.position;
        }
        catch
        { 
            Debug.Log("<color=red>ERROR: </color> Can't set notif on object '"+obj.name+"'");
            anchorPos = Vector3.zero;
        }

        anchorPos.y += 0.35f + obj.offsetNotif;
        var screenPos = R.get.cameraManager.cameraMain.WorldToScreenPoint(anchorPos);
        var worldPos = R.get.cameraManager.cameraUI.ScreenToWorldPoint(screenPos);
        obj.notif.transform.position = worldPos;
        obj.notif.SetVisible();
    }

    /// <summary>
    /// The position is updated only while the bubble's character exists and is visible in fog;
    /// otherwise the bubble is set invisible.
    /// </summary>
    public void CheckShowMiniBulle()
    {
        if (miniBulle.character != null && miniBulle.character.visibleInFog)
        {
            UpdateMiniBullePosition();
        }
        else
        {
            miniBulle.SetInvisible();
        }
    }

    /// <summary>
    /// Called each frame from LateUpdate. A character notification shows when the character is
    /// visible in fog, has a notification, and level actions are not frozen. Object notifications
    /// additionally need the shouldShowObjectNotif window. Every other notification is set
    /// invisible on each call.
    /// </summary>
    public void CheckShowPersoNotif()
    {
        foreach (var perso in R.get.level.currentScene.dicoCharacters)
        {
            if (perso.Value.visibleInFog && perso.Value.hasNotif && R.get.level.freezeAction == false)
            {
                UpdatePersoNotifPosition(perso.Value);
            }
            else
            {
                perso.Value.notif.SetInvisible();
            }
        }
        foreach (var obj in R.get.level.currentScene.dicoInteractionsNoCharacters)
        {
            if (obj.Value.visibleInFog && obj.Value.hasNotif && R.get.level.freezeAction == false && shouldShowObjectNotif)
            {
                UpdateObjectNotifPosition(obj.Value);
            }
            else
            {
                obj.Value.notif.SetInvisible();
            }
        }
    }

    /// <summary>
    /// Hides the notification of every entry in dicoInteractions, characters and objects alike. It
    /// also stops the object-notification timer and closes its window.
    /// </summary>
    public void HideAllPersoNotif()
    {
        if (R.get.level.currentScene == null || R.get.level.currentScene.dicoCharacters == null)
        {
            Debug.Log("[UIManager] Can't HideAllPersoNotif with null dicoCharacters");
            return;
        }
        
        foreach (var interaction in R.get.level.currentScene.dicoInteractions)
        {
            interaction.Value.notif.SetInvisible();
        }
        
        if (coroutineTimerNotifObjects != null)
        {
            StopCoroutine(coroutineTimerNotifObjects);
        }

        shouldShowObjectNotif = false;
    }
    
    /// <summary>
    /// The instant variant covers only non-character interactions. Like HideAllPersoNotif, it
    /// closes the timer window.
    /// </summary>
    public void HideInstantAllObjectsNotif()
    {
        foreach (var obj in R.get.level.currentScene.dicoInteractionsNoCharacters)
        {
            obj.Value.notif.SetInvisibleInstant();
        }
        
        if (coroutineTimerNotifObjects != null)
        {
            StopCoroutine(coroutineTimerNotifObjects);
        }

        shouldShowObjectNotif = false;
    }

    public void ShowCredits(bool fromEnding = false)
    {
        credits.Show(fromEnding);
    }
    
    /// <summary>
    /// Notifications refresh only in the LEVEL state, and only while mind mode, the objective menu
    /// and the map are all closed. The bubble refreshes while it is on, outside mind mode and
    /// outside focus.
    /// </summary>
    private void LateUpdate()
    {
        if (R.get.state == GameState.LEVEL && !mindMode.isOn && !objMenu.isOn && !R.get.level.map.isOn)
        {
            CheckShowPersoNotif();
        }
        if (miniBulle.isOn && !mindMode.isOn && !onFocus)
        {
            CheckShowMiniBulle();
        }
    }

    public void ShowSettingsMenu()
    {
        settingsMenu.ShowSlow();
    }

    public void ClickButtonSkip()
    {
        R.get.cutscene.Skip();
    }

    /// <summary>
    /// After the delay, each 2 s cycle snaps the symbol to alpha 1, fades it to 0.15 over 0.9 s,
    /// then fades it back to 1. The loop ends when onLoading is false at its next check, or when
    /// the coroutine is stopped.
    /// </summary>
    private IEnumerator AnimLoading(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        while (onLoading)
        {
            U.SetAlpha(symbolLoading, 1);
            symbolLoading.DOFade(0.15f, 0.9f).SetEase(Ease.InOutQuad).SetId("FadeSymbolLoading");
            yield return new WaitForSeconds(1f);
            symbolLoading.DOFade(1, 0.9f).SetEase(Ease.InOutQuad).SetId("FadeSymbolLoading");
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Calling this again during an open window restarts the full 0.85 s window.
    /// </summary>
    public void ShowObjectNotifs()
    {
        if (coroutineTimerNotifObjects != null)
        {
            StopCoroutine(coroutineTimerNotifObjects);
        }

        coroutineTimerNotifObjects = StartCoroutine(AnimTimerObjectNotif());
    }

    /// <summary>
    /// Kept so that later calls can stop the timer. Stopping it leaves shouldShowObjectNotif
    /// unchanged, which is why the hide methods also reset it to false.
    /// </summary>
    private Coroutine coroutineTimerNotifObjects;

    private IEnumerator AnimTimerObjectNotif()
    {
        shouldShowObjectNotif = true;
        yield return new WaitForSeconds(0.85f);
        shouldShowObjectNotif = false;
    }
}
