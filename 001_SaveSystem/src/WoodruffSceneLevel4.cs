/*
 * Controls the Woodruff scene of level 4. Init caches holder transforms and props by hierarchy
 * path, hides the fire and the stump puzzle, and disables plans 1 and 2. Story steps then
 * rearrange the scene: SetOnChopTree places Reuben and Qumaq, SelectTree picks which of Qumaq,
 * Reuben or Atuat chops, and SetOnFire moves every character onto a fire holder with a fixed
 * animation. Entering plans fires the Intro interaction or sets okToChopTree from Level4 flags.
 * ChangeAmbiance plays ambiance slot 1 once okWoodruffOnFire is set, and slot 0 before that.
 */
using UnityEngine;

public class WoodruffSceneLevel4 : Scene
{
    //Patterns
    GameObject patternGrosRocher;

    /// <summary>
    /// These props change between story stages. SetOnFire hides the pine puzzle and the boat and
    /// shows the stump puzzle.
    /// </summary>
    GameObject treePuzzle;
    GameObject souchePuzzle;
    GameObject chaloupe1;

    //Holders
    Transform marin1Holder;
    Transform inuit1Holder;

    /// <summary>
    /// There is one holder per character for the fire layout, and SetOnFire parents each character
    /// to its own holder.
    /// </summary>
    Transform reubenHolderFire;
    Transform henryHolderFire;
    Transform josephusHolderFire;
    Transform williamHolderFire;
    Transform qumaqHolderFire;    
    Transform atuatHolderFire;
    Transform natarHolderFire;
    Transform sulukHolderFire;
    Transform woodruffHolderFire;

    GameObject fire;

    /// <summary>
    /// This cast of parentLevel is read for every story flag below; it is null if the level is not
    /// a Level4.
    /// </summary>
    Level4 parentLevelType;

    public override void Init()
    {
        base.Init();

        parentLevelType = parentLevel as Level4;

        // Plans 1 and 2 stay off until OpenPlansAfterSymbolsWoodruff turns them on.
        listPlans[1].activated = false;
        listPlans[2].activated = false;

        //Holders:
        marin1Holder = transform.Find("Objects/Marin1Holder");
        inuit1Holder = transform.Find("Objects/Inuit1Holder");

        reubenHolderFire = transform.Find("Objects/ReubenHolderFire");
        henryHolderFire = transform.Find("Objects/HenryHolderFire");
        josephusHolderFire = transform.Find("Objects/JosephusHolderFire");
        williamHolderFire = transform.Find("Objects/WilliamHolderFire");
        qumaqHolderFire = transform.Find("Objects/QumaqHolderFire");
        atuatHolderFire = transform.Find("Objects/AtuatHolderFire");
        natarHolderFire = transform.Find("Objects/NatarHolderFire");
        sulukHolderFire = transform.Find("Objects/SulukHolderFire");
        woodruffHolderFire = transform.Find("Objects/WoodruffHolderFire");

        // All paths are relative to this scene's transform. A missing holder path leaves its
        // Transform field null, while a missing prop path throws when .gameObject is read.
        fire = transform.Find("Objects/Fire").gameObject;
        patternGrosRocher = transform.Find("Objects/Petroglyphs/Rocks_pattern/GeoSphere017_pattern").gameObject;

        treePuzzle = transform.Find("Objects/PinePuzzle").gameObject;
        souchePuzzle = transform.Find("Objects/SouchePuzzle").gameObject;
        chaloupe1 = transform.Find("Objects/ChaloupeRoues1").gameObject;

        // The fire and the stump puzzle start hidden. The pine puzzle, the rock pattern and the
        // boat keep their authored state until SetOnFire.
        fire.SetActive(false);
        souchePuzzle.SetActive(false);
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();

        // The Intro interaction plays on each entry until Level4 records okIntroWoodruff, and it
        // must exist in dicoInteractions.
        if (!parentLevelType.okIntroWoodruff) dicoInteractions["Intro"].Resolve();
    }

    public void OpenPlansAfterSymbolsWoodruff()
    {
        listPlans[1].activated = true;
        listPlans[2].activated = true;
        // Besides opening both plans, this sets the UI flag shouldShowIntroRight.
        R.get.ui.shouldShowIntroRight = true;
    }

    public void SetJosephusOnCarving()
    {
        (dicoCharacters["Josephus"] as Josephus_4).ShowTool();

        // ShowTool runs first, then the carving animation trigger is set.
        dicoCharacters["Josephus"].animator.SetTrigger("SetOnCarving");
    }

    public void SetOnChopTree()
    {
        // Parenting to a holder and then zeroing the local position and rotation snaps the
        // character exactly onto that holder. SetOnFire repeats these same three steps for each
        // character.
        dicoCharacters["Reuben"].transform.parent = marin1Holder;
        dicoCharacters["Reuben"].transform.localPosition = Vector3.zero;
        dicoCharacters["Reuben"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Qumaq"].transform.parent = inuit1Holder;
        dicoCharacters["Qumaq"].transform.localPosition = Vector3.zero;
        dicoCharacters["Qumaq"].transform.localRotation = Quaternion.identity;
    }

    public void SelectTree(int tree)
    {
        (dicoCharacters["Atuat"] as Atuat_4).HideAxe();
        (dicoCharacters["Qumaq"] as Qumaq_4).HideAxe();
        (dicoCharacters["Reuben"] as Reuben_4).HideAxe();

        // Both triggers are reset on all three choppers first, because an Animator trigger stays
        // set until it is used, and one left over from an earlier choice could fire with the new
        // one.
        dicoCharacters["Atuat"].animator.ResetTrigger("SetOnChop");
        dicoCharacters["Atuat"].animator.ResetTrigger("SetOnIdle");
        dicoCharacters["Qumaq"].animator.ResetTrigger("SetOnChop");
        dicoCharacters["Qumaq"].animator.ResetTrigger("SetOnIdle");
        dicoCharacters["Reuben"].animator.ResetTrigger("SetOnChop");
        dicoCharacters["Reuben"].animator.ResetTrigger("SetOnIdle");

        // Tree numbers map to choppers: 1 is Qumaq, 2 is Reuben and 3 is Atuat. The chosen one
        // gets SetOnChop and an axe, and the other two get SetOnIdle. Any other number only hides
        // the axes and clears the triggers.
        if (tree == 1)
        {
            dicoCharacters["Qumaq"].animator.SetTrigger("SetOnChop");
            (dicoCharacters["Qumaq"] as Qumaq_4).ShowAxe();

            dicoCharacters["Atuat"].animator.SetTrigger("SetOnIdle");
            dicoCharacters["Reuben"].animator.SetTrigger("SetOnIdle");

            // This removes both chop dialog paths from the listTokenPathSeen of the two idle
            // characters only. For example, SelectTree(1) clears Atuat and Reuben and leaves
            // Qumaq's list untouched.
            if (dicoCharacters["Atuat"].listTokenPathSeen.Contains("TokenTree_ChopTree")) dicoCharacters["Atuat"].listTokenPathSeen.Remove("TokenTree_ChopTree");
            if (dicoCharacters["Atuat"].listTokenPathSeen.Contains("TokenTree_ChopTree_Alt")) dicoCharacters["Atuat"].listTokenPathSeen.Remove("TokenTree_ChopTree_Alt");

            if (dicoCharacters["Reuben"].listTokenPathSeen.Contains("TokenTree_ChopTree")) dicoCharacters["Reuben"].listTokenPathSeen.Remove("TokenTree_ChopTree");
            if (dicoCharacters["Reuben"].listTokenPathSeen.Contains("TokenTree_ChopTree_Alt")) dicoCharacters["Reuben"].listTokenPathSeen.Remove("TokenTree_ChopTree_Alt");
        }
        else if (tree == 2)
        {
            dicoCharacters["Reuben"].animator.SetTrigger("SetOnChop");
            (dicoCharacters["Reuben"] as Reuben_4).ShowAxe();

            dicoCharacters["Atuat"].animator.SetTrigger("SetOnIdle");
            dicoCharacters["Qumaq"].animator.SetTrigger("SetOnIdle");

            if (dicoCharacters["Atuat"].listTokenPathSeen.Contains("TokenTree_ChopTree")) dicoCharacters["Atuat"].listTokenPathSeen.Remove("TokenTree_ChopTree");
            if (dicoCharacters["Atuat"].listTokenPathSeen.Contains("TokenTree_ChopTree_Alt")) dicoCharacters["Atuat"].listTokenPathSeen.Remove("TokenTree_ChopTree_Alt");

            if (dicoCharacters["Qumaq"].listTokenPathSeen.Contains("TokenTree_ChopTree")) dicoCharacters["Qumaq"].listTokenPathSeen.Remove("TokenTree_ChopTree");
            if (dicoCharacters["Qumaq"].listTokenPathSeen.Contains("TokenTree_ChopTree_Alt")) dicoCharacters["Qumaq"].listTokenPathSeen.Remove("TokenTree_ChopTree_Alt");
        }
        else if (tree == 3)
        {
            dicoCharacters["Atuat"].animator.SetTrigger("SetOnChop");
            (dicoCharacters["Atuat"] as Atuat_4).ShowAxe();

            dicoCharacters["Qumaq"].animator.SetTrigger("SetOnIdle");
            dicoCharacters["Reuben"].animator.SetTrigger("SetOnIdle");

            if (dicoCharacters["Qumaq"].listTokenPathSeen.Contains("TokenTree_ChopTree")) dicoCharacters["Qumaq"].listTokenPathSeen.Remove("TokenTree_ChopTree");
            if (dicoCharacters["Qumaq"].listTokenPathSeen.Contains("TokenTree_ChopTree_Alt")) dicoCharacters["Qumaq"].listTokenPathSeen.Remove("TokenTree_ChopTree_Alt");

            if (dicoCharacters["Reuben"].listTokenPathSeen.Contains("TokenTree_ChopTree")) dicoCharacters["Reuben"].listTokenPathSeen.Remove("TokenTree_ChopTree");
            if (dicoCharacters["Reuben"].listTokenPathSeen.Contains("TokenTree_ChopTree_Alt")) dicoCharacters["Reuben"].listTokenPathSeen.Remove("TokenTree_ChopTree_Alt");
        }
    }

    public void SetOnFire()
    {
        (dicoCharacters["Atuat"] as Atuat_4).HideAxe();
        (dicoCharacters["Qumaq"] as Qumaq_4).HideAxe();
        (dicoCharacters["Reuben"] as Reuben_4).HideAxe();
        (dicoCharacters["Josephus"] as Josephus_4).HideTool();

        // This switches the scene to its fire layout: the boat and pine puzzle are hidden, and the
        // rock pattern, stump puzzle and fire are shown.
        chaloupe1.SetActive(false);

        treePuzzle.SetActive(false);
        patternGrosRocher.SetActive(true);
        souchePuzzle.SetActive(true);
        fire.SetActive(true);

        //Reuben
        dicoCharacters["Reuben"].transform.parent = reubenHolderFire;
        dicoCharacters["Reuben"].transform.localPosition = Vector3.zero;
        dicoCharacters["Reuben"].transform.localRotation = Quaternion.identity;

        // Reuben, Josephus, Qumaq and Atuat have their hands emptied here; Henry, Natar, Suluk and
        // Woodruff keep their hand state.
        dicoCharacters["Reuben"].EmptyHands();
        // Animator.Play jumps straight to the named state, unlike the triggers used in SelectTree,
        // so each party pose starts at once.
        dicoCharacters["Reuben"].animator.Play("Dansing_Fail");

        //Josephus
        dicoCharacters["Josephus"].transform.parent = josephusHolderFire;
        dicoCharacters["Josephus"].transform.localPosition = Vector3.zero;
        dicoCharacters["Josephus"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Josephus"].EmptyHands();
        dicoCharacters["Josephus"].animator.Play("Clap");

        //Henry
        dicoCharacters["Henry"].transform.parent = henryHolderFire;
        dicoCharacters["Henry"].transform.localPosition = Vector3.zero;
        dicoCharacters["Henry"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Henry"].animator.Play("Drinking");

        //William
        dicoCharacters["William"].transform.parent = williamHolderFire;
        dicoCharacters["William"].transform.localPosition = Vector3.zero;
        dicoCharacters["William"].transform.localRotation = Quaternion.identity;

        dicoCharacters["William"].animator.Play("PlayViolin");
        (dicoCharacters["William"] as William_4).ShowInstruments();

        //Qumaq
        dicoCharacters["Qumaq"].transform.parent = qumaqHolderFire;
        dicoCharacters["Qumaq"].transform.localPosition = Vector3.zero;
        dicoCharacters["Qumaq"].transform.localRotation = Quaternion.identity;

        // Emptying Qumaq's hands before ShowInstruments leaves only the drum and stick shown;
        // HideAxe at the top of this method already turned off the axe.
        dicoCharacters["Qumaq"].EmptyHands();
        dicoCharacters["Qumaq"].animator.Play("PlayQilaut");
        (dicoCharacters["Qumaq"] as Qumaq_4).ShowInstruments();

        //Natar
        dicoCharacters["Natar"].transform.parent = natarHolderFire;
        dicoCharacters["Natar"].transform.localPosition = Vector3.zero;
        dicoCharacters["Natar"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Natar"].animator.Play("Sit_Ground_Chill");

        //Atuat
        dicoCharacters["Atuat"].transform.parent = atuatHolderFire;
        dicoCharacters["Atuat"].transform.localPosition = Vector3.zero;
        dicoCharacters["Atuat"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Atuat"].EmptyHands();
        dicoCharacters["Atuat"].animator.Play("Dansing");

        //Suluk
        dicoCharacters["Suluk"].transform.parent = sulukHolderFire;
        dicoCharacters["Suluk"].transform.localPosition = Vector3.zero;
        dicoCharacters["Suluk"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Suluk"].animator.Play("clap");

        //Woodruff
        dicoCharacters["Woodruff"].transform.parent = woodruffHolderFire;
        dicoCharacters["Woodruff"].transform.localPosition = Vector3.zero;
        dicoCharacters["Woodruff"].transform.localRotation = Quaternion.identity;

        dicoCharacters["Woodruff"].animator.Play("Sitting_idle2");


        // This stops the current track and stores the new name, but does not start Woodruff_Party
        // here.
        R.get.audio.Stop(currentMusicName);
        currentMusicName = "Woodruff_Party";
    }

    public void DeactivateAllTrees()
    {
        // By default GetComponentsInChildren returns only active objects, so trees that are
        // already inactive are skipped.
        foreach (Tree_4 c in transform.GetComponentsInChildren<Tree_4>()) c.Deactivate();
    }

    public void DeactivateAllTreesFromSave()
    {
        // The body is the same as DeactivateAllTrees.
        foreach (Tree_4 c in transform.GetComponentsInChildren<Tree_4>()) c.Deactivate();
    }

    public override void CheckEntryParams()
    {
        base.CheckEntryParams();
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();

        // The first entry into plan 1 sets okToChopTree and writes the game state to disk at once.
        // The flag check keeps later entries from saving again.
        if (currentPlanID == 1 && !parentLevelType.okToChopTree)
        {
            parentLevelType.SetOkToChopTree();
            R.get.save.SaveGameStateToHardDrive("OkToChopTree is now true");
        }

        // Plan 0 plays Intro once okWoodruffOnFire is set, until okIntroWoodruffFire is recorded.
        // This check runs in OnEnterPlan, while the carving intro below waits for EndEnterPlan.
        if (currentPlanID == 0 && !parentLevelType.okIntroWoodruffFire && parentLevelType.okWoodruffOnFire) dicoInteractions["Intro"].Resolve();
    }

    public override void EndEnterPlan()
    {
        base.EndEnterPlan();

        // Plan 1 plays Intro at the end of each entry until okIntroWoodruffCarving is recorded.
        if (currentPlanID == 1 && !parentLevelType.okIntroWoodruffCarving) dicoInteractions["Intro"].Resolve();
    }

    public override void ChangeAmbiance()
    {
        // Both slots of the previous plan are stopped only when the plan has changed. For example,
        // when moving from plan 0 to plan 1 after the fire, plan 0's slots 0 and 1 stop and plan 1
        // plays slot 1.
        if (previousPlan != currentPlan)
        {
            previousPlan.StopAmbiance(0);
            previousPlan.StopAmbiance(1);
        }

        if (parentLevelType.okWoodruffOnFire) currentPlan.PlayAmbiance(1);
        else currentPlan.PlayAmbiance(0);
    }
}
