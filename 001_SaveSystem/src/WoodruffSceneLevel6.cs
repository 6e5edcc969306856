/*
 * Drives one Level6 scene by switching its props, characters, shared materials and music between
 * level states. Init caches the children under Objects, activates four plans, hides the firing and
 * destroyed props and restores the base textures. SetOnState applies a state change during play,
 * including token locks and a music change. SetOnStateFromSave rebuilds the same layout when
 * loading, skips the token locks and audio calls, and only records the music name. EndEnterPlan
 * resolves the Intro interaction according to state and plan, and ChangeAmbiance picks ambiance
 * track 0 before DESTROYED and track 1 from DESTROYED on.
 */
using UnityEngine;
public class WoodruffSceneLevel6 : Scene
{

    // VARIABLES GET ############################
    [HideInInspector]
    public Level6 parentLevelType;

    // OBJECTS
    private GameObject cannonBase;
    /// <summary>
    /// Shown only in the TRYING_TO_SHOOT state, in place of cannonBase; both are hidden once
    /// DESTROYED is applied.
    /// </summary>
    private GameObject cannonFire;
    private GameObject terrainBase;
    private GameObject terrainDestroyed;
    private GameObject materiel;

    /// <summary>
    /// Anchors that characters are reparented under; each character is then snapped to zero local
    /// position and rotation on its anchor.
    /// </summary>
    private Transform holderWilliamFire;
    private Transform holderReubenFire;
    private Transform holderHenryFire;
    private Transform holderWoodruffDestroyed;
    private Transform holderSulukDestroyed;
    private Transform holderJosephusDestroyed;
    /// <summary>
    /// Also serves as the parking anchor for William and Henry, who are hidden in the DESTROYED
    /// state.
    /// </summary>
    private Transform holderReubenDestroyed;

    // MATERIALS
    public Material baseMat;
    /// <summary>
    /// These materials are assigned in the Inspector; SetFloat and SetTexture change them for every
    /// renderer that uses them, which is why Init puts the base textures back.
    /// </summary>
    public Material baseMatWind;
    public Material woodruffMat;
    public Material crewMat;
    public Material inuitsMat;

    /// <summary>
    /// Base textures that SetTextures writes into _TextureA.
    /// </summary>
    public Texture2D baseTex;
    public Texture2D woodruffTex;
    public Texture2D crewTex;
    public Texture2D inuitsTex;

    /// <summary>
    /// Destroyed variants that both state methods swap into _TextureA for DESTROYED.
    /// </summary>
    public Texture2D baseTexDestroyed;
    public Texture2D woodruffTexDestroyed;
    public Texture2D crewTexDestroyed;
    public Texture2D inuitsTexDestroyed;

    // METHODES SET #############################

    public override void Init()
    {
        // CALL METHODES GET /SET
        base.Init();


        // This is null when parentLevel is not a Level6, and later methods read its state and
        // flags directly, so this scene must belong to a Level6.
        parentLevelType = parentLevel as Level6;

        // SET TIMELINE PLAN

        listPlans[0].activated = true;
        // All four plans start active, and DESTROYED switches index 3 off again, so listPlans
        // needs at least four entries.
        listPlans[1].activated = true;
        listPlans[2].activated = true;
        listPlans[3].activated = true;

        // Calling .gameObject on a null Find result throws, so each of these paths must exist in
        // the hierarchy.
        cannonBase = transform.Find("Objects/CannonBase").gameObject;
        cannonFire = transform.Find("Objects/CannonFire").gameObject;
        terrainBase = transform.Find("Objects/Terrain").gameObject;
        terrainDestroyed = transform.Find("Objects/Terrain_destroyed").gameObject;
        holderWilliamFire = transform.Find("Objects/HolderWilliamFire");
        holderReubenFire = transform.Find("Objects/HolderReubenFire");
        holderHenryFire = transform.Find("Objects/HolderHenryFire");
        holderWoodruffDestroyed = transform.Find("Objects/HolderWoodruffDestroyed");
        holderSulukDestroyed = transform.Find("Objects/HolderSulukDestroyed");
        holderJosephusDestroyed = transform.Find("Objects/HolderJosephusDestroyed");
        holderReubenDestroyed = transform.Find("Objects/HolderReubenDestroyed");

        materiel = transform.Find("Objects/Materiel").gameObject;

        // Starting layout: the intact cannon and terrain stay visible, while the firing cannon,
        // the destroyed terrain and the materiel are hidden.
        cannonFire.SetActive(false);
        terrainDestroyed.SetActive(false);
        materiel.SetActive(false);

        // Undoes destroyed textures that a DESTROYED state applied earlier may have left on the
        // shared materials.
        SetTextures();
    }

    public override void EnterScene()
    {
        base.EnterScene();
    }

    /// <summary>
    /// Only TRYING_TO_SHOOT and DESTROYED change anything; any other value leaves the scene as it
    /// is. Characters are looked up by name in dicoCharacters, so every key used here must be
    /// present.
    /// </summary>
    public void SetOnState(int newState)
    {
        switch (newState)
        {
            case Level6.TRYING_TO_SHOOT:
                // Fire
                dicoCharacters["William"].transform.parent = holderWilliamFire;
                // Setting parent keeps the world position, so the local position and rotation are
                // zeroed afterwards to snap the character onto its holder.
                dicoCharacters["William"].transform.localPosition = Vector3.zero;
                dicoCharacters["William"].transform.localRotation = Quaternion.identity;

                dicoCharacters["Henry"].transform.parent = holderHenryFire;
                dicoCharacters["Henry"].transform.localPosition = Vector3.zero;
                dicoCharacters["Henry"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Henry"].SetCurrentAnim("Kneeling_Care");

                dicoCharacters["Reuben"].transform.parent = holderReubenFire;
                dicoCharacters["Reuben"].transform.localPosition = Vector3.zero;
                dicoCharacters["Reuben"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Reuben"].SetCurrentAnim("FireTry");

                // Swaps the idle cannon for the firing one and shows the materiel prop.
                cannonFire.SetActive(true);
                cannonBase.SetActive(false);
                materiel.SetActive(true);
                break;
            case Level6.DESTROYED:
                // Destroyed

                // ENVIRONMENT
                terrainBase.SetActive(false);
                terrainDestroyed.SetActive(true);
                cannonFire.SetActive(false);
                cannonBase.SetActive(false);
                materiel.SetActive(false);

                // Plan 3 stops being available once the scene is destroyed.
                listPlans[3].activated = false;

                dicoCharacters["Woodruff"].transform.parent = holderWoodruffDestroyed;
                dicoCharacters["Woodruff"].transform.localPosition = Vector3.zero;
                dicoCharacters["Woodruff"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Woodruff"].SetCurrentAnim("Dead");
                dicoCharacters["Woodruff"].EmptyHands();

                dicoCharacters["Suluk"].transform.parent = holderSulukDestroyed;
                dicoCharacters["Suluk"].transform.localPosition = Vector3.zero;
                dicoCharacters["Suluk"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Suluk"].SetCurrentAnim("Lean");

                dicoCharacters["Josephus"].transform.parent = holderJosephusDestroyed;
                dicoCharacters["Josephus"].transform.localPosition = Vector3.zero;
                dicoCharacters["Josephus"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Josephus"].SetCurrentAnim("Sitting_Crying");
                dicoCharacters["Josephus"].EmptyHands();

                // hide Fort characters
                dicoCharacters["Reuben"].transform.parent = holderReubenDestroyed;
                dicoCharacters["Reuben"].transform.localPosition = Vector3.zero;
                dicoCharacters["Reuben"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Reuben"].Hide();

                // William and Henry share Reuben's destroyed holder, since all three are hidden.
                dicoCharacters["William"].transform.parent = holderReubenDestroyed;
                dicoCharacters["William"].transform.localPosition = Vector3.zero;
                dicoCharacters["William"].transform.localRotation = Quaternion.identity;
                dicoCharacters["William"].Hide();

                dicoCharacters["Henry"].transform.parent = holderReubenDestroyed;
                dicoCharacters["Henry"].transform.localPosition = Vector3.zero;
                dicoCharacters["Henry"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Henry"].Hide();

                // textures
                baseMat.SetFloat("_LerpTextureAB", 0);
                // These are the same two steps as SetTextures, with the destroyed textures, so a
                // later SetTextures call undoes them.
                baseMatWind.SetFloat("_LerpTextureAB", 0);
                woodruffMat.SetFloat("_LerpTextureAB", 0);
                crewMat.SetFloat("_LerpTextureAB", 0);
                inuitsMat.SetFloat("_LerpTextureAB", 0);

                baseMat.SetTexture("_TextureA", baseTexDestroyed);
                baseMatWind.SetTexture("_TextureA", baseTexDestroyed);
                woodruffMat.SetTexture("_TextureA", woodruffTexDestroyed);
                crewMat.SetTexture("_TextureA", crewTexDestroyed);
                inuitsMat.SetTexture("_TextureA", inuitsTexDestroyed);

                // token
                R.get.tokenManager.LockTokenFromScene("TokenMateriel", ID);
                // Together with the call above, six tokens are locked for this scene's ID on
                // destruction; the load path does not repeat this.
                R.get.tokenManager.LockTokenFromScene("TokenBear", ID);
                R.get.tokenManager.LockTokenFromScene("TokenFear", ID);
                R.get.tokenManager.LockTokenFromScene("TokenCannon", ID);

                R.get.tokenManager.LockTokenFromScene("TokenIsland", ID);
                R.get.tokenManager.LockTokenFromScene("TokenFlame", ID);

                // AUDIO
                R.get.audio.Stop(currentMusicName);
                // The old track is stopped while its name is still stored; the new track then
                // fades in over 1 second, and the plan's ambiance switches from track 0 to track
                // 1.
                currentMusicName = "WoodruffDestroyed";
                R.get.audio.FadeIn(currentMusicName, 1f);
                currentPlan.StopAmbiance();
                currentPlan.PlayAmbiance(1);
                break;
        }
    }

    /// <summary>
    /// Rebuilds a saved state with the same layout as SetOnState, but DESTROYED skips the token
    /// locks and all audio playback and only stores the music name. Woodruff is set to Dead only
    /// while okIntroWoodruffDestroyed is false; once that intro has run, his animation is left
    /// untouched.
    /// </summary>
    public void SetOnStateFromSave(int newState)
    {
        switch (newState)
        {
            case Level6.TRYING_TO_SHOOT:
                // Fire
                dicoCharacters["William"].transform.parent = holderWilliamFire;
                dicoCharacters["William"].transform.localPosition = Vector3.zero;
                dicoCharacters["William"].transform.localRotation = Quaternion.identity;

                dicoCharacters["Henry"].transform.parent = holderHenryFire;
                dicoCharacters["Henry"].transform.localPosition = Vector3.zero;
                dicoCharacters["Henry"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Henry"].SetCurrentAnim("Kneeling_Care");

                dicoCharacters["Reuben"].transform.parent = holderReubenFire;
                dicoCharacters["Reuben"].transform.localPosition = Vector3.zero;
                dicoCharacters["Reuben"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Reuben"].SetCurrentAnim("FireTry");

                cannonFire.SetActive(true);
                cannonBase.SetActive(false);
                materiel.SetActive(true);
                break;
            case Level6.DESTROYED:
                // Destroyed

                // ENVIRONMENT
                terrainBase.SetActive(false);
                terrainDestroyed.SetActive(true);
                cannonFire.SetActive(false);
                cannonBase.SetActive(false);
                materiel.SetActive(false);

                listPlans[3].activated = false;

                dicoCharacters["Woodruff"].transform.parent = holderWoodruffDestroyed;
                dicoCharacters["Woodruff"].transform.localPosition = Vector3.zero;
                dicoCharacters["Woodruff"].transform.localRotation = Quaternion.identity;
                if(!parentLevelType.okIntroWoodruffDestroyed)
                    dicoCharacters["Woodruff"].SetCurrentAnim("Dead");
                dicoCharacters["Woodruff"].EmptyHands();

                dicoCharacters["Suluk"].transform.parent = holderSulukDestroyed;
                dicoCharacters["Suluk"].transform.localPosition = Vector3.zero;
                dicoCharacters["Suluk"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Suluk"].SetCurrentAnim("Lean");

                dicoCharacters["Josephus"].transform.parent = holderJosephusDestroyed;
                dicoCharacters["Josephus"].transform.localPosition = Vector3.zero;
                dicoCharacters["Josephus"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Josephus"].SetCurrentAnim("Sitting_Crying");
                dicoCharacters["Josephus"].EmptyHands();

                // hide Fort characters
                dicoCharacters["Reuben"].transform.parent = holderReubenDestroyed;
                dicoCharacters["Reuben"].transform.localPosition = Vector3.zero;
                dicoCharacters["Reuben"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Reuben"].Hide();

                dicoCharacters["William"].transform.parent = holderReubenDestroyed;
                dicoCharacters["William"].transform.localPosition = Vector3.zero;
                dicoCharacters["William"].transform.localRotation = Quaternion.identity;
                dicoCharacters["William"].Hide();

                dicoCharacters["Henry"].transform.parent = holderReubenDestroyed;
                dicoCharacters["Henry"].transform.localPosition = Vector3.zero;
                dicoCharacters["Henry"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Henry"].Hide();

                // textures
                baseMat.SetFloat("_LerpTextureAB", 0);
                baseMatWind.SetFloat("_LerpTextureAB", 0);
                woodruffMat.SetFloat("_LerpTextureAB", 0);
                crewMat.SetFloat("_LerpTextureAB", 0);
                inuitsMat.SetFloat("_LerpTextureAB", 0);

                baseMat.SetTexture("_TextureA", baseTexDestroyed);
                baseMatWind.SetTexture("_TextureA", baseTexDestroyed);
                woodruffMat.SetTexture("_TextureA", woodruffTexDestroyed);
                crewMat.SetTexture("_TextureA", crewTexDestroyed);
                inuitsMat.SetTexture("_TextureA", inuitsTexDestroyed);

                // AUDIO
                currentMusicName = "WoodruffDestroyed";
                break;
        }
    }

    public override void EndEnterPlan()
    {
        base.EndEnterPlan();
        // The Intro interaction resolves by itself in three cases: in WOODRUFF_BASE on any plan,
        // in WOODRUFF_OK_INTRO only on plan 1, and in DESTROYED only on plan 2 until
        // okIntroWoodruffDestroyed is set.
        if(parentLevelType.levelState == Level6.WOODRUFF_BASE)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if(parentLevelType.levelState == Level6.WOODRUFF_OK_INTRO && currentPlanID == 1)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if(parentLevelType.levelState == Level6.DESTROYED && currentPlanID == 2 && !parentLevelType.okIntroWoodruffDestroyed)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    /// <summary>
    /// Woodruff_6's final TokenObjective sequence calls this, then waits 5 seconds before it
    /// completes the objective and closes the scene.
    /// </summary>
    public void EndWoodruff()
    {
        dicoCharacters["Woodruff"].animator.SetTrigger("SetOnEndGame1");
    }

    public void WoodruffStandUp()
    {
        dicoCharacters["Woodruff"].animator.SetTrigger("SetOnStand");
    }

    /// <summary>
    /// The trigger methods leave the transition to the Animator, while WoodruffLookAroundImmediate
    /// below sets the LookAround animation directly.
    /// </summary>
    public void WoodruffLookAround()
    {
        dicoCharacters["Woodruff"].animator.SetTrigger("SetOnLookAround");
    }

    public void WoodruffLookAroundImmediate()
    {
        dicoCharacters["Woodruff"].SetCurrentAnim("LookAround");
    }


    /// <summary>
    /// Puts the base textures back on all five shared materials with lerp 0; baseMat and
    /// baseMatWind share baseTex.
    /// </summary>
    public void SetTextures()
    {
        baseMat.SetFloat("_LerpTextureAB", 0);
        baseMatWind.SetFloat("_LerpTextureAB", 0);
        woodruffMat.SetFloat("_LerpTextureAB", 0);
        crewMat.SetFloat("_LerpTextureAB", 0);
        inuitsMat.SetFloat("_LerpTextureAB", 0);

        baseMat.SetTexture("_TextureA", baseTex);
        baseMatWind.SetTexture("_TextureA", baseTex);
        woodruffMat.SetTexture("_TextureA", woodruffTex);
        crewMat.SetTexture("_TextureA", crewTex);
        inuitsMat.SetTexture("_TextureA", inuitsTex);
    }

    public override void ChangeAmbiance()
    {
        // Both ambiance tracks of the plan being left are stopped only when the plan has actually
        // changed.
        if (previousPlan != currentPlan)
        {
            previousPlan.StopAmbiance(0);
            previousPlan.StopAmbiance(1);
        }

        // Any state numerically at or above DESTROYED uses ambiance track 1, and earlier states
        // use track 0.
        if (parentLevelType.levelState >= Level6.DESTROYED)
        {
            currentPlan.PlayAmbiance(1);
        }
        else
        {
            currentPlan.PlayAmbiance(0);
        }
    }
}
