/*
 * Drives a tutorial as a forward-only sequence of numbered states, where each _ON state shows one
 * panel with localized text and each _OK state hides it. SetState records which panel is current
 * and, after the last _OK, jumps to END; Show and Hide then act on that current panel. Init must
 * run first, since it looks up the panels the other methods use. A language change rewrites the
 * text of the panel for the current _ON state.
 */
using UnityEngine;

public class Tuto : MonoBehaviour
{
    private BoxCollider col;

    private bool okQuit;
    private bool okHasQuit;

    [HideInInspector] public bool freezeNewToken;
    [HideInInspector] public bool freezeDialog;
    [HideInInspector] public bool shouldShowMindMode;


    /// <summary>
    /// Panels are found by name in Init, and each one holds a Text child with a TextMeshPro
    /// component.
    /// </summary>
    private Transform tutoToken;
    private Transform tutoCharacter;
    private Transform tutoCross;
    private Transform tutoMindMode;
    private Transform tutoInterscene;
    private Transform tutoFocus;
    private Transform tutoEmpty;

    /// <summary>
    /// The panel that Show and Hide act on. After an _OK state it is tutoEmpty, which HideAllTuto
    /// keeps inactive.
    /// </summary>
    private GameObject currentTuto;

    //States

    [HideInInspector] public int state = 0;
    /// <summary>
    /// state only increases through SetState. The constants 1 to 12 pair an _ON and an _OK state
    /// per step, and END at 99 lies above them all, so Show stops after the final step.
    /// </summary>
    [HideInInspector] public const int BASE = 0;
    public const int TOKEN_ON = 1;
    public const int TOKEN_OK = 2;
    public const int CHARACTER_ON = 3;
    public const int CHARACTER_OK = 4;
    public const int MINDMODE_ON = 5;
    public const int MINDMODE_OK = 6;
    public const int INTERSCENE_ON = 7;
    public const int INTERSCENE_OK = 8;
    public const int FOCUS_ON = 9;
    public const int FOCUS_OK = 10;
    public const int CROSS_ON = 11;
    public const int CROSS_OK = 12;

    public const int END = 99;

    public void Init()
    {
        col = GetComponent<BoxCollider>();

        tutoToken = transform.Find("TutoToken");
        tutoCharacter = transform.Find("TutoCharacter");
        tutoCross = transform.Find("TutoCross");
        tutoMindMode = transform.Find("TutoMindMode");
        tutoInterscene = transform.Find("TutoInterscene");
        tutoFocus = transform.Find("TutoFocus");
        tutoFocus = transform.Find("TutoFocus");
        tutoEmpty = transform.Find("TutoEmpty");

        currentTuto = tutoToken.gameObject;

        col.enabled = false;

        // All panels start inactive while currentTuto already points at the token panel, so a Show
        // before any SetState activates that panel.
        HideAllTuto();

    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps the handler from running on a
    /// disabled object and from piling up across repeated enables.
    /// </summary>
    void OnEnable()
    {
        SettingsManager.LanguageSettingsChangedEvent += OnLanguageSettingsEvent;
    }

    void OnDisable()
    {
        SettingsManager.LanguageSettingsChangedEvent -= OnLanguageSettingsEvent;
    }

    void OnLanguageSettingsEvent()
    {
        // Only _ON states have text to refresh. At BASE, in _OK states and at END no case matches,
        // so nothing is looked up.
        switch (state)
        {
            case TOKEN_ON:
                tutoToken.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Token");
                break;
            case CHARACTER_ON:
                tutoCharacter.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Character");
                break;
            case MINDMODE_ON:
                tutoMindMode.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_MindMode");
                break;
            case INTERSCENE_ON:
                tutoInterscene.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Interscene");
                break;
            case FOCUS_ON:
                tutoFocus.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Focus");
                break;
            case CROSS_ON:
                tutoCross.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_CrossPeriod");
                break;
        }
    }

    public void SetState(int newState)
    {
        // A state not above the current one is ignored; for example, at TOKEN_OK (2) a call with
        // TOKEN_ON (1) does nothing. States may be skipped, but only the new state's panel is
        // toggled, so a panel shown earlier stays active until its own _OK state or HideAllTuto.
        if(newState > state)
        {
            state = newState;
            switch (state)
            {
                case TOKEN_ON:
                    tutoToken.gameObject.SetActive(true);
                    tutoToken.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Token");
                    currentTuto = tutoToken.gameObject;
                    break;
                case TOKEN_OK:
                    tutoToken.gameObject.SetActive(false);
                    currentTuto = tutoEmpty.gameObject;
                    break;
                case CHARACTER_ON:
                    tutoCharacter.gameObject.SetActive(true);
                    tutoCharacter.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Character");
                    currentTuto = tutoCharacter.gameObject;
                    break;
                case CHARACTER_OK:
                    tutoCharacter.gameObject.SetActive(false);
                    currentTuto = tutoEmpty.gameObject;
                    break;
                case MINDMODE_ON:
                    tutoMindMode.gameObject.SetActive(true);
                    tutoMindMode.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_MindMode");
                    currentTuto = tutoMindMode.gameObject;
                    break;
                case MINDMODE_OK:
                    tutoMindMode.gameObject.SetActive(false);
                    currentTuto = tutoEmpty.gameObject;
                    break;
                case INTERSCENE_ON:
                    tutoInterscene.gameObject.SetActive(true);
                    tutoInterscene.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Interscene");
                    currentTuto = tutoInterscene.gameObject;
                    break;
                case INTERSCENE_OK:
                    tutoInterscene.gameObject.SetActive(false);
                    currentTuto = tutoEmpty.gameObject;
                    break;
                case FOCUS_ON:
                    tutoFocus.gameObject.SetActive(true);
                    tutoFocus.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_Focus");
                    currentTuto = tutoFocus.gameObject;
                    break;
                case FOCUS_OK:
                    tutoFocus.gameObject.SetActive(false);
                    currentTuto = tutoEmpty.gameObject;
                    break;
                case CROSS_ON:
                    tutoCross.gameObject.SetActive(true);
                    tutoCross.Find("Text").GetComponent<TMPro.TextMeshPro>().text = R.get.textManager.GetText("Tuto_CrossPeriod");
                    currentTuto = tutoCross.gameObject;
                    break;
                case CROSS_OK:
                    tutoCross.gameObject.SetActive(false);
                    currentTuto = tutoEmpty.gameObject;
                    // Jumping to END makes every later SetState call do nothing, since no constant
                    // exceeds 99, and also makes Show do nothing.
                    state = END;
                    break;
            }
        }
    }


    public void HideAllTuto()
    {
        tutoToken.gameObject.SetActive(false);
        tutoCharacter.gameObject.SetActive(false);
        tutoMindMode.gameObject.SetActive(false);
        tutoInterscene.gameObject.SetActive(false);
        tutoFocus.gameObject.SetActive(false);
        tutoCross.gameObject.SetActive(false);
        tutoEmpty.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides only currentTuto; the other panels keep their active state.
    /// </summary>
    public void Hide()
    {
        currentTuto.SetActive(false);
    }

    /// <summary>
    /// Replays the stored state from BASE so that its panel and text are set again. For END the
    /// switch matches nothing, so all panels stay hidden.
    /// </summary>
    public void ShowCurrentState()
    {
        HideAllTuto();
        int tempState = state;
        state = BASE;
        SetState(tempState);
    }

    public void Show()
    {
        // During a cutscene Show returns before touching currentTuto, and the tutorial state is
        // left unchanged.
        if (R.get.state == GameState.CUTSCENE)
        {
            return;
        }

        // Once END is reached, the current panel, tutoEmpty, is not activated.
        if (state < END)
        {
            currentTuto.SetActive(true);
        }
    }
}
