/*
 * Scene character that players click to open mind mode, where tokens are resolved against it. Init
 * caches the animator, hand holders, renderers and head anchor from the first child, and picks the
 * first name and portrait. A resolved token runs through AnimResolveToken and
 * ResolveTokenCoroutine. CheckPath either records that token path as seen, or, while a check is
 * running, only reports whether it was seen. CheckIfTokensSeen replays the resolve coroutine per
 * token in that check mode to set notifications or token seen flags, and GetState/SetState persist
 * the seen list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Objets qui ont des réponses personalisées
/// </summary>
public class InteractiveCharacter : InteractiveObject
{
    
    [HideInInspector]
    public string currentAnim = "Idle";
    [HideInInspector]
    public string persoName;
    [HideInInspector]
    public Sprite persoPortrait;
    [HideInInspector]
    public Color persoColor;

    public List<string> names;
    public List<Sprite> portraits;

    [HideInInspector]
    public List<Color> color;

    //TOKEN
    [HideInInspector]
    public Dictionary<string, Token> dicoTokens;
    private float timerClick;
    private bool onTimerClick;
    [HideInInspector]
    public bool forceSimpleAction;

    [HideInInspector]
    public Animator animator;

    [ValueDropdown("AnimStates")]
    public string baseAnim;

    /// <summary>
    /// Odin dropdown for baseAnim: each left string is the label and each right string is the
    /// animator state name stored and later passed to Animator.Play. Two labels map to
    /// Walk_Forward_HardTime1.
    /// </summary>
    private static IEnumerable AnimStates = new ValueDropdownList<string>()
    {
        { "IDLE1", "Idle" },
        { "IDLE2", "Idle2" },
        { "IDLE3", "Idle3" },
        { "IDLE4", "Idle4" },
        { "IDLE5", "Idle5" },
        { "CHILD", "Child_Idle" },
        { "CHILDSHY", "Child_Shy" },
        { "CHILDSCARED", "Child_Scared" },
        { "THINKING", "Idle_Thinking" },
        { "HUNGRY", "Hungry" },
        { "REMOTEHOLD", "RemoteHold" },
        { "REMOTEACTIVATE", "RemoteActivate" },
        { "HANDTABLE", "HandTable" },
        { "MEDIATING", "Mediating" },
        { "SCARED", "Scared" },
        { "CAREFUL", "Careful" },
        { "CAREFUL2", "Careful_LookUp" },
        { "PHONE", "Phone" },
        { "NOTES", "TakingNotes" },
        { "FILMING", "Filming" },
        { "CARVING", "Carving" },
        { "CHOPPING", "Chopping_tree" },
        { "DIG", "Dig" },
        { "SITTING", "Sitting_idle" },
        { "SITTING2", "Sitting_idle2" },
        { "SITTINGPOKE", "Sitting_PokingFire" },
        { "SITTINGCOOK", "Sitting_Cooking" },
        { "WRITING", "Sitting_Writing" },
        { "DRIVINGBOAT", "Sitting_DrivingBoat" },
        { "PHONESIT", "Sitting_Phone" },
        { "WARMSIT", "Sitting_WarmingUp" },
        { "TALKSIT", "Sitting_Talking" },
        { "CRYSIT", "Sitting_Crying" },
        { "KNEELCARE", "Kneeling_Care" },
        { "KNEELTALK", "Kneeling_Talking" },
        { "WALKHARD", "Walk_Forward_HardTime1" },
        { "LYING", "Lying" },
        { "SICK", "Sick" },
        { "LEAN", "Lean" },
        { "PLS", "PLS" },
        { "SITGROUND", "Sit_Ground_idle" },
        { "WARMSITGROUND", "Sit_Ground_WarmingUp" },
        { "TALKSITGROUND", "Sit_Ground_Talking" },
        { "CHILLSITGROUND", "Sit_Ground_Chill" },
        { "WALK", "Walk" },
        { "WALKHARDTIME1", "Walk_Forward_HardTime1" },
        { "WALKHARDTIME2", "Walk_Forward_HardTime2" },
        { "PULL1", "Pull_Forward1" },
        { "PULL2", "Pull_Forward2" },
        { "PULL3", "Pull_Forward3" },
        { "PULL4", "Pull_Forward4" },
        { "PUSH", "Push_Forward" },
        { "BOATCLIMBING", "BoatClimbing" },
        { "BINOCULAR1", "Binocular_idle1" },
        { "BINOCULAR2", "Binocular_idle2" },
        { "BINOCULAR3", "LookDistance" },
        { "PISTOLTRANSITION", "Pistol_transition" },
        { "PISTOLTARGET", "Pistol_aiming" },
        { "PISTOLSHOOT", "Pistol_shooting" },
        { "FALLDEAD", "Falling_dead" },
        { "OLDIDLE", "Old_idle" },
        { "OLDTALK", "Old_talk" },
        { "OLDWALK", "Old_walk" },
        { "OLDSIT", "Old_sit" },
        { "MUSKETIDLE", "Musket_idle" },
        { "MUSKETTARGET", "Musket_aiming" },
        { "TALKY", "TalkyWalky" },
        { "VIOLIN", "PlayViolin" },
        { "QILAUT", "PlayQilaut" },
        { "DEAD1", "Dead1" },
        { "DEAD2", "Dead2" },
        { "DEAD3", "Dead3" },
        { "DEAD4", "Dead_StandUp" },
    };

    [HideInInspector]
    public bool isOurson;
    [HideInInspector]
    public bool onPlan;


    [HideInInspector]
    public GameObject holderR;
    [HideInInspector] 
    public GameObject holderL;

    /// <summary>
    /// Token paths already played for this character; no duplicates are added, and it is the only
    /// data saved by GetState.
    /// </summary>
    [HideInInspector]
    public List<string> listTokenPathSeen;
    [HideInInspector]
    public bool onCheckTokenPath;
    /// <summary>
    /// Number of CheckIfTokensSeen coroutines still running; onCheckTokenPath stays true until it
    /// falls back to zero.
    /// </summary>
    [HideInInspector]
    public int currentCheckNumber;
    /// <summary>
    /// Result of the last CheckPath made in check mode, read by CheckIfTokenSeen once the resolve
    /// coroutine returns.
    /// </summary>
    bool currentTokenSeen;
    bool okEndCheckTokenPath;

    Dictionary<string, Coroutine> dicoCoroutineTokenCheck;

    List<Renderer> listRenderers;

    [HideInInspector]
    public Transform headAnchor;

    /// <summary>
    /// The base init runs first, then index 0 of names and portraits is used, so both lists need at
    /// least one entry. currentAnim starts at baseAnim so PlayCurrentAnim plays the chosen idle.
    /// </summary>
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        SetPortrait();
        SetName();
        SetColor();

        dicoTokens = new Dictionary<string, Token>();

        listTokenPathSeen = new List<string>();

        dicoCoroutineTokenCheck = new Dictionary<string, Coroutine>();

        // All lookups go under the first child using fixed bone paths; if a holder bone is
        // missing, Find returns null and .gameObject throws.
        animator = transform.GetChild(0).GetComponent<Animator>();
        holderL = transform.GetChild(0).Find("skeleton/belly/belly 1/chest/l_arm/l_forearm/l_hand 1/l_fingers 1/Holder").gameObject;
        holderR = transform.GetChild(0).Find("skeleton/belly/belly 1/chest/r_arm/r_forearm/r_hand 1/r_fingers 1/Holder").gameObject;

            
        

        listRenderers = new List<Renderer>();
        // Renderers are gathered once here; Hide and Show toggle only this list.
        listRenderers.AddRange(transform.GetComponentsInChildren<Renderer>());
        
        headAnchor = transform.GetChild(0).Find("skeleton/belly/belly 1/chest/neck 1/head_bone/Bone010");

        currentAnim = baseAnim;
    }

    /// <summary>
    /// Creates the character's notification under the shared character holder, names it after this
    /// object and starts it hidden.
    /// </summary>
    public override void InitNotif()
    {
        notif = Instantiate(R.get.ui.basePersoNotif).GetComponent<Notif>();
        notif.transform.parent = R.get.ui.persoNotifHolder;
        notif.transform.name = name;
        notif.Init();
        notif.isPerso = true;
        notif.HideInstant();
    }

    public virtual void Setup()
    {
        
    }

    public void SetPortrait(int idPortrait = 0)
    {
        persoPortrait = portraits[idPortrait];
    }

    public void SetName(int idName = 0)
    {
        persoName = names[idName];
    }

    /// <summary>
    /// The list is rebuilt with a single black entry on each call, so persoColor is black for index
    /// 0 and any other index throws.
    /// </summary>
    public void SetColor(int idColor = 0)
    {
        color = new List<Color>();
        color.Add(Color.black);
        persoColor = color[idColor];
    }

    /// <summary>
    /// The click is reported before the visibility and freeze checks, so even an ignored click on a
    /// character does not count as a miss.
    /// </summary>
    public override void OnMouseDown()
    {
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }

        if (R.get.level.freezeAction || !visibleInFog || forcedInvisible)
        {
            return;
        }

        R.get.ui.tuto.HideAllTuto();

        //quand on clique sur le perso
        if (!forceSimpleAction)
        {
            // Full interaction: movement, scene change and actions are frozen and the HUD is
            // hidden before mind mode opens; forceSimpleAction skips all of this and calls
            // Resolve.
            R.get.cameraManager.FreezeMove();

            R.get.level.FreezeSceneChange();
            R.get.level.FreezeActions();

            R.get.ui.HideHUD();

            MideNo.DoImpact(MideNo.ImpactFeedbackStyle.Light);

            // Advances the tutorial only when level 1 waits on the character step or level 2 waits
            // on the cross step.
            if (R.get.level.ID == 1
                && R.get.ui.tuto.state == Tuto.CHARACTER_ON)
            {
                R.get.ui.tuto.SetState(Tuto.CHARACTER_OK);
            }
            else if (R.get.level.ID == 2
                && R.get.ui.tuto.state == Tuto.CROSS_ON)
            {
                R.get.ui.tuto.SetState(Tuto.CROSS_OK);
            }
            
            R.get.ui.ShowMindMode(this);
        }
        else
        {
            Resolve();
        }
    }

    /// <summary>
    /// Interagis avec un token -> Choix parmis les choix que le perso connait
    /// </summary>

    public virtual void ResolveToken(Token token)
    {
        StartCoroutine(AnimResolveToken(token));
    }

    /// <summary>
    /// Registers this character as the current interaction so InteractionManager.NextStep reaches
    /// it, then waits 0.35 s for the UI reaction before resolving.
    /// </summary>
    public virtual IEnumerator AnimResolveToken(Token token)
    {
        //L'UI réagit
        R.get.ui.mindMode.ClickOnToken(token);
        R.get.interactionManager.SetCurrentAction(this);
        yield return new WaitForSeconds(0.35f);
        StartCoroutine(ResolveTokenCoroutine(token.name));
    }

    public virtual IEnumerator ResolveTokenCoroutine(string token)
    {
        // In check mode CheckPath returns true and the coroutine ends before any dialog, leaving
        // only currentTokenSeen set. Otherwise the path is marked seen, the dialog plays, and the
        // action ends unless a check started meanwhile.
        yield return new WaitForSeconds(0.01f);
        if (CheckPath(token))
        {
            yield break;
        }   
        ShowDialogFrom(token);
        yield return WaitForStep();
        if (!onCheckTokenPath)
        {
            EndActionToken();
        }
    }

    /// <summary>
    /// Hides the dialog and saves the game. A set shouldExit is consumed here and skips reopening
    /// mind mode and the notification refresh. Otherwise mind mode is shown again quickly if open,
    /// or closed.
    /// </summary>
    public void EndActionToken()
    {
        R.get.ui.HideDialog();
        R.get.save.SaveGameStateToHardDrive("End Action Token");

        if (shouldExit)
        {
            shouldExit = false;
            return;
        }

        if (R.get.ui.mindMode.isOn)
        {
            R.get.ui.ShowMindModeQuick(this);
        }
        else
        {
            R.get.ui.ClickCloseMindMode();
        }

        R.get.level.currentScene.CheckPersoNotifs();
    }

    /// <summary>
    /// Forced invisibility also makes OnMouseDown ignore clicks.
    /// </summary>
    public override void Hide()
    {
        SetForcedInvisible(true);
        for (int i = 0; i < listRenderers.Count; i++)
        {
            listRenderers[i].enabled = false;
        }
    }

    public override void Show()
    {
        SetForcedInvisible(false);
        for (int i = 0; i < listRenderers.Count; i++)
        {
            listRenderers[i].enabled = true;
        }
    }

    /// <summary>
    /// Plays the stored state name directly; the name must exist in the animator controller.
    /// </summary>
    public void PlayCurrentAnim()
    {
        animator.Play(currentAnim);
    }

    public void SetCurrentAnim(string anim)
    {
        currentAnim = anim;
        PlayCurrentAnim();
    }

    public void EmptyHands()
    {
        holderL.SetActive(false);
        holderR.SetActive(false);
    }

    public void ShowBothHands()
    {
        holderL.SetActive(true);
        holderR.SetActive(true);
    }

    public void ShowLeftHand()
    {
        holderL.SetActive(true);
    }

    public void ShowRightHand()
    {
        holderR.SetActive(true);
    }

    /// <summary>
    /// Tokens are checked one after another. In notification mode the loop stops at the first token
    /// that raises hasNotif. Overlapping runs share the counter: two starts give 1 then 2, and the
    /// first end gives 1 with check mode still on, while the second gives 0 and turns it off.
    /// </summary>
    public IEnumerator CheckIfTokensSeen(List<Token> listTokens, bool forNotif = false)
    {
        onCheckTokenPath = true;
        currentCheckNumber++;
        for (int i = 0; i < listTokens.Count; i++)
        {
            if (forNotif)
            {
                if (hasNotif)
                {
                    break;
                }
            }
            yield return StartCoroutine(CheckIfTokenSeen(listTokens[i], forNotif));
        }
        currentCheckNumber--;
        if (currentCheckNumber <= 0)
        {
            currentCheckNumber = 0;
            onCheckTokenPath = false;
        }
        
    }

    /// <summary>
    /// Replays the resolve coroutine while check mode is on, so only CheckPath runs. An unseen
    /// token raises the notification if the character is isOurson or the token is not a cross;
    /// outside notification mode the token's seen flag is overwritten.
    /// </summary>
    public IEnumerator CheckIfTokenSeen(Token token, bool forNotif)
    {
        yield return StartCoroutine(ResolveTokenCoroutine(token.name));

        if (forNotif)
        {
            if (!currentTokenSeen && (isOurson || !token.cross))
            {
                hasNotif = true;
            }
        }
        else
        {
            token.seen = currentTokenSeen;
        }
    }

    /// <summary>
    /// Returns true in check mode to tell the caller to stop. Outside check mode it records the
    /// path at most once and returns false.
    /// </summary>
    public bool CheckPath(string stringTokenPath)
    {
        if (onCheckTokenPath)
        {
            currentTokenSeen = listTokenPathSeen.Contains(stringTokenPath);
            okEndCheckTokenPath = true;
        }
        else
        {
            if (!listTokenPathSeen.Contains(stringTokenPath))
            {
                listTokenPathSeen.Add(stringTokenPath);
            }
        }
        
        return onCheckTokenPath;
    }

    /// <summary>
    /// Builds the text key from level ID, scene name and object name, e.g. level 2, scene "A",
    /// object "B" gives "Level2_A_B".
    /// </summary>
    public string GetFullName()
    {
        return R.get.textManager.GetName("Level" + parentScene.parentLevel.ID + "_" + parentScene.transform.name + "_" + name);
    }

    public override void CheckShowNotif()
    {
        // hasNotif is reset now but set only as the coroutine progresses, so its final value is
        // known once the check ends.
        hasNotif = false;
        StartCoroutine(CheckIfTokensSeen(R.get.tokenManager.GetUnlockedTokenList(R.get.level.currentSceneID), true));
    }

    public SaveSystem.InteractiveCharacterState GetState()
    {
        SaveSystem.InteractiveCharacterState sState = new SaveSystem.InteractiveCharacterState();

        // Copies the list so paths added later do not change the saved state; SetState copies back
        // for the same reason.
        sState.listTokenPathSeen = new List<string>(listTokenPathSeen);

        return sState;
    }

    public void SetState(SaveSystem.InteractiveCharacterState state)
    {
        listTokenPathSeen = new List<string>(state.listTokenPathSeen);
    }
}
