/*
 * Controls the Taina camp scene. It finds its props by child path and switches them between the
 * normal, fire-lit and destroyed layouts. Level states arrive two ways. SetOnState is for live
 * play and also sets animations and flags, locks tokens and changes music. SetOnStateFromSave
 * rebuilds the layout from a save with fewer side effects. Lighting lives in five shared materials
 * that blend from their A slot to their B slot, and both lighting paths end with the target look
 * in A and the mind-mode look in B. EndEnterPlan starts the Intro interaction when its conditions
 * hold.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TainaSceneLevel6 : Scene
{
    /// <summary>
    /// Typed view of parentLevel, set in Init. It supplies the level state and flags read by the
    /// state, intro and Taina pose methods.
    /// </summary>
    [HideInInspector] public Level6 parentLevelType;

    //Dynamic objects
    private GameObject lampRay;
    /// <summary>
    /// The jeep's two headlight beams; TurnOffHeadlights hides both.
    /// </summary>
    private GameObject jeepRay1;
    private GameObject jeepRay2;

    /// <summary>
    /// The tent has a normal and a dark version. Init hides the dark one, and TurnOffTent swaps
    /// them.
    /// </summary>
    private GameObject tentBase;
    private GameObject tentDark;

    /// <summary>
    /// The campfire root, its fire and its halo all start hidden. The fire is kept as a Transform
    /// so AnimSammyLitFire can tween its scale.
    /// </summary>
    private GameObject campfire;
    private Transform fire;
    private GameObject halo;

    /// <summary>
    /// Anchors that Taina and Sammy are re-parented to, with local position and rotation reset to
    /// zero, for the fire-lit and destroyed layouts.
    /// </summary>
    private Transform holderTainaFire;
    private Transform holderTainaDestroyed;
    private Transform holderSammyDestroyed;

    /// <summary>
    /// Intact and destroyed terrain. Init hides the destroyed one, and both Destruction paths swap
    /// them.
    /// </summary>
    private GameObject terrainBase;
    private GameObject terrainDestroyed;

    //Lighting
    public List<Texture2D> envTex;
    /// <summary>
    /// Per-lighting-state assets, indexed by lightState together with envTex. They hold the Taina
    /// and Sammy textures and the terrain top and bottom colours. Each list needs an entry for
    /// every state used, such as 0 from Init and 2 from the fire; a missing entry makes the index
    /// throw.
    /// </summary>
    public List<Texture2D> tainaTex;
    public List<Texture2D> sammyTex;
    public List<Color> listColor1;
    public List<Color> listColor2;

    /// <summary>
    /// Material assets blended by the lighting code. Their properties are changed directly, so
    /// every renderer sharing one of them changes with it.
    /// </summary>
    public Material baseMat;
    public Material baseMatWind;
    public Material tainaMat;
    public Material sammyMat;
    public Material terrainMat;
    /// <summary>
    /// The mind-mode texture and colours, put back into the B slots after every lighting change.
    /// </summary>
    public Texture2D baseMindModeTex;
    public Color baseMindModeColor1;
    public Color baseMindModeColor2;
    

    public override void Init()
    {
        base.Init();

        parentLevelType = parentLevel as Level6;
        
        // Only the first plan is open at start. The second opens through OpenPlan2 or the
        // Destruction state.
        listPlans[0].activated = true;
        listPlans[1].activated = false;

        // Child paths must match the scene hierarchy. If Find returns null, the .gameObject access
        // throws; the fire is stored as a Transform, so a missing fire stays null until used.
        lampRay = transform.Find("Objects/Lantern/LanternRay").gameObject;
        
        jeepRay1 = transform.Find("Objects/JeepW/JeepRay1").gameObject;
        jeepRay2 = transform.Find("Objects/JeepW/JeepRay2").gameObject;
        
        tentBase = transform.Find("Objects/Tent/TentBase").gameObject;
        tentDark = transform.Find("Objects/Tent/TentDark").gameObject;
        
        campfire = transform.Find("Objects/Campfire").gameObject;
        fire = transform.Find("Objects/Campfire/Fire");
        halo = transform.Find("Objects/Campfire/halo").gameObject;
        
        terrainBase = transform.Find("Objects/Terrain").gameObject;
        terrainDestroyed = transform.Find("Objects/Terrain_destroyed").gameObject;
        
        holderTainaFire = transform.Find("Objects/HolderTainaFire");
        holderTainaDestroyed = transform.Find("Objects/HolderTainaDestroyed");
        holderSammyDestroyed = transform.Find("Objects/HolderSammyDestroyed");

        Debug.Log("TainaSceneLevel6.Init()");
        
        //Tent
        tentDark.SetActive(false);
        
        //Campfire
        fire.gameObject.SetActive(false);
        halo.gameObject.SetActive(false);
        campfire.SetActive(false);
        // Lighting state 0 is applied without a blend, so the scene opens on envTex[0] with the
        // mind-mode look in B.
        ChangeLightingInstant(0);

        //Terrain
        terrainDestroyed.SetActive(false);
    }

    /// <summary>
    /// Applies a level state during play. Only Discussion2 and Destruction are handled; any other
    /// value changes nothing.
    /// </summary>
    public void SetOnState(int newState)
    {
        switch (newState)
        {
            // Taina moves to the fire anchor in the crying pose, and the crying flag is recorded.
            // The campfire is shown but unlit, and its interaction is turned off.
            case (int)Level6.LevelState.Discussion2: //Fire already lit
                dicoCharacters["Taina"].transform.parent = holderTainaFire;
                dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
                dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Taina"].SetCurrentAnim("Sitting_Crying");
                
                parentLevelType.SetOkTainaCrying();
                
                //Campfire
                campfire.SetActive(true);
                fire.gameObject.SetActive(false);
                halo.gameObject.SetActive(false);
                dicoInteractions["Campfire"].Deactivate();
                break;
            
            // The destroyed layout opens plan 1, moves Taina and Sammy to their destroyed anchors,
            // swaps the terrain and hides the whole campfire. It also locks six camp tokens for
            // this scene's ID and deactivates the IceSimple interaction.
            case (int)Level6.LevelState.Destruction: //Fire destroyed
                listPlans[1].activated = true;
                
                dicoCharacters["Taina"].transform.parent = holderTainaDestroyed;
                dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
                dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Taina"].SetCurrentAnim("Idle1");
                
                //Sammy's not there
                dicoCharacters["Sammy"].transform.parent = holderSammyDestroyed;
                dicoCharacters["Sammy"].transform.localPosition = Vector3.zero;
                dicoCharacters["Sammy"].transform.localRotation = Quaternion.identity;
                
                //Terrain
                terrainBase.SetActive(false);
                terrainDestroyed.SetActive(true);
                
                //Campfire & resources
                campfire.SetActive(false);
                fire.gameObject.SetActive(false);
                halo.gameObject.SetActive(false);
                
                //Lock tokens
                R.get.tokenManager.LockTokenFromScene("TokenDarkness", ID);
                R.get.tokenManager.LockTokenFromScene("TokenBear", ID);
                R.get.tokenManager.LockTokenFromScene("TokenFear", ID);
                R.get.tokenManager.LockTokenFromScene("TokenIce", ID);
                R.get.tokenManager.LockTokenFromScene("TokenCampfire", ID);
                R.get.tokenManager.LockTokenFromScene("TokenFlame", ID);
                
                //Lock iceSimpleInteraction
                dicoInteractionsSimple["IceSimple"].Deactivate();
                
                //Music
                R.get.audio.Stop(currentMusicName);
                // The old track was stopped under its previous name, so the name is only changed
                // afterwards; the destroyed track then starts through PlayMuted.
                currentMusicName = "TainaDestroyed";
                R.get.audio.PlayMuted(currentMusicName);
                break;
        }
    }

    /// <summary>
    /// Rebuilds a state's layout when loading a save. Unlike SetOnState, it sets no flags, locks no
    /// tokens and starts no music; for Destruction it only records the music name. For Discussion2
    /// it sets no Taina animation and leaves the campfire interaction as it is.
    /// </summary>
    public void SetOnStateFromSave(int newState)
    {
        switch (newState)
        {
            case (int)Level6.LevelState.Discussion2: //Fire already lit
                dicoCharacters["Taina"].transform.parent = holderTainaFire;
                dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
                dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;
                
                //Campfire
                campfire.SetActive(true);
                // The fire and halo are only hidden here while okSammyFire is clear. When the flag
                // is set they keep their current state, which Init leaves off until something like
                // SammyLitFireInstant turns them on.
                if (!parentLevelType.okSammyFire)
                {
                    fire.gameObject.SetActive(false);
                    halo.gameObject.SetActive(false);
                }
                
                Debug.Log("TainaSceneLevel6.SetOnStateFromSave(" + newState + ")");
                break;
            
            case (int)Level6.LevelState.Destruction: //Fire destroyed
                listPlans[1].activated = true;
                
                dicoCharacters["Taina"].transform.parent = holderTainaDestroyed;
                dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
                dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Taina"].SetCurrentAnim("Idle1");
                
                //Sammy's not there
                dicoCharacters["Sammy"].transform.parent = holderSammyDestroyed;
                dicoCharacters["Sammy"].transform.localPosition = Vector3.zero;
                dicoCharacters["Sammy"].transform.localRotation = Quaternion.identity;
                
                //Lock iceSimpleInteraction
                dicoInteractionsSimple["IceSimple"].Deactivate();
                
                //Terrain
                terrainBase.SetActive(false);
                terrainDestroyed.SetActive(true);
                
                //Campfire & resources
                campfire.SetActive(false);
                fire.gameObject.SetActive(false);
                halo.gameObject.SetActive(false);
                
                //Music
                currentMusicName = "TainaDestroyed";
                break;
        }
    }

    /// <summary>
    /// After the base plan entry, resolves the Intro interaction under the same two conditions
    /// IntroTaina_6 checks: the first visit, or the DESTROYED state on plan 1 before the destroyed
    /// intro has played.
    /// </summary>
    public override void EndEnterPlan()
    {
        base.EndEnterPlan();
        
        if (!parentLevelType.okIntroTaina)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level6.DESTROYED && !parentLevelType.okIntroTainaDestroyed && currentPlanID == 1)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    /// <summary>
    /// Hides only the lamp beam; the lantern itself stays.
    /// </summary>
    public void TurnOffLamp()
    {
        lampRay.SetActive(false);
    }

    /// <summary>
    /// Swaps the normal tent for its dark version.
    /// </summary>
    public void TurnOffTent()
    {
        tentBase.SetActive(false);
        tentDark.SetActive(true);
    }

    /// <summary>
    /// Hides both jeep beams.
    /// </summary>
    public void TurnOffHeadlights()
    {
        jeepRay1.SetActive(false);
        jeepRay2.SetActive(false);
    }

    /// <summary>
    /// Opens plan 1 and sets the UI's shouldShowIntroLeft flag.
    /// </summary>
    public void OpenPlan2()
    {
        listPlans[1].activated = true;
        R.get.ui.shouldShowIntroLeft = true;
    }

    /// <summary>
    /// Animated path. SammyLitFireInstant reaches the same end state with no delay, tween or blend.
    /// </summary>
    public void SammyLitFire()
    {
        StartCoroutine(AnimSammyLitFire());
    }

    /// <summary>
    /// Fires Sammy's trigger, shows the fire and halo, applies lighting state 2 at once and
    /// activates the campfire interaction.
    /// </summary>
    public void SammyLitFireInstant()
    {
        Debug.Log("SammyLitFireInstant()");
        dicoCharacters["Sammy"].animator.SetTrigger("SetOnLitFire");
        
        fire.gameObject.SetActive(true);
        halo.SetActive(true);
        ChangeLightingInstant(2);
        
        dicoInteractions["Campfire"].Activate();
    }

    /// <summary>
    /// The steps here happen in a fixed order. Sammy's trigger fires first; 4 s later the fire
    /// grows in, the halo and campfire interaction turn on, and the lighting blends to state 2 over
    /// 2 s.
    /// </summary>
    private IEnumerator AnimSammyLitFire()
    {
        dicoCharacters["Sammy"].animator.SetTrigger("SetOnLitFire");
        yield return new WaitForSeconds(4);
        
        // The authored scale is read before it is zeroed, so the tween grows the fire back to its
        // real size over 0.75 s with an OutBack ease.
        Vector3 finalScaleFire = fire.localScale;
        fire.gameObject.SetActive(true);
        fire.localScale = Vector3.zero;
        fire.DOScale(finalScaleFire, 0.75f).SetEase(Ease.OutBack);
        
        halo.SetActive(true);
        dicoInteractions["Campfire"].Activate();
        
        ChangeLighting(2, 2);
    }
    
    /// <summary>
    /// Triggers crying only before DESTROYED. In the destroyed layout, Taina has been set to Idle1
    /// and the trigger is skipped.
    /// </summary>
    public void SetTainaOnCrying()
    {
        if (parentLevelType.levelState < Level6.DESTROYED)
        {
            dicoCharacters["Taina"].animator.SetTrigger("SetOnCrying");
        }
    }

    public void SetTainaOnSittingIdle()
    {
        if (parentLevelType.levelState < Level6.DESTROYED)
        {
            dicoCharacters["Taina"].animator.SetTrigger("SetOnSittingIdle");
        }
    }

    public void EndTaina()
    {
        dicoCharacters["Taina"].animator.SetTrigger("SetOnEndGame2");
    }

    /// <summary>
    /// Blends to lightState over duration seconds, 0.5 by default. Each call starts its own
    /// coroutine on the shared materials, so overlapping calls act on the same properties.
    /// </summary>
    public void ChangeLighting(int lightState, float duration = 0.5f)
    {
        StartCoroutine(AnimChangeLighting(lightState, duration));
    }
    
    /// <summary>
    /// Blends in two phases. First, A keeps the current look, B receives the target and
    /// _LerpTextureAB tweens from 0 to 1. Then the target is copied into A, the lerp is reset to 0
    /// and B is refilled with the mind-mode look, so the picture stays the same. With duration 2
    /// from AnimSammyLitFire, the tween ends at 2 s and the swap happens at 2.5 s.
    /// </summary>
    private IEnumerator AnimChangeLighting(int lightState, float duration)
    {
        // The lerp is reset before B changes, so A stays fully shown until the tween starts.
        baseMat.SetFloat("_LerpTextureAB", 0);
        baseMatWind.SetFloat("_LerpTextureAB", 0);
        tainaMat.SetFloat("_LerpTextureAB", 0);
        sammyMat.SetFloat("_LerpTextureAB", 0);
        terrainMat.SetFloat("_LerpTextureAB", 0);
        
        baseMat.SetTexture("_TextureB", envTex[lightState]);
        baseMatWind.SetTexture("_TextureB", envTex[lightState]);
        tainaMat.SetTexture("_TextureB", tainaTex[lightState]);
        sammyMat.SetTexture("_TextureB", sammyTex[lightState]);
        // The terrain material takes colours rather than a texture, and its Night pair acts as its
        // B side.
        terrainMat.SetColor("_ColorTopNight", listColor1[lightState]);
        terrainMat.SetColor("_ColorBotNight", listColor2[lightState]);
        
        baseMat.DOFloat(1, "_LerpTextureAB", duration);
        baseMatWind.DOFloat(1, "_LerpTextureAB", duration);
        tainaMat.DOFloat(1, "_LerpTextureAB", duration);
        sammyMat.DOFloat(1, "_LerpTextureAB", duration);
        terrainMat.DOFloat(1, "_LerpTextureAB", duration);
        
        // The 0.5 s margin lets the tweens reach 1 before the slots are swapped.
        yield return new WaitForSeconds(duration + 0.5f);
        
        baseMat.SetFloat("_LerpTextureAB", 0);
        baseMatWind.SetFloat("_LerpTextureAB", 0);
        tainaMat.SetFloat("_LerpTextureAB", 0);
        sammyMat.SetFloat("_LerpTextureAB", 0);
        terrainMat.SetFloat("_LerpTextureAB", 0);
        
        // A now holds the target look, which matches what B showed at lerp 1.
        baseMat.SetTexture("_TextureA", envTex[lightState]);
        baseMatWind.SetTexture("_TextureA", envTex[lightState]);
        tainaMat.SetTexture("_TextureA", tainaTex[lightState]);
        sammyMat.SetTexture("_TextureA", sammyTex[lightState]);
        terrainMat.SetColor("_ColorTop", listColor1[lightState]);
        terrainMat.SetColor("_ColorBot", listColor2[lightState]);
        
        // B goes back to the mind-mode look, which is what it holds outside a blend.
        baseMat.SetTexture("_TextureB", baseMindModeTex);
        baseMatWind.SetTexture("_TextureB", baseMindModeTex);
        tainaMat.SetTexture("_TextureB", baseMindModeTex);
        sammyMat.SetTexture("_TextureB", baseMindModeTex);
        terrainMat.SetColor("_ColorTopNight", baseMindModeColor1);
        terrainMat.SetColor("_ColorBotNight", baseMindModeColor2);
    }

    /// <summary>
    /// Reaches the same end state as the second phase of AnimChangeLighting, with no blend: the
    /// target in A, the lerp at 0 and the mind-mode look in B. lightState must be a valid index in
    /// all five lists.
    /// </summary>
    public void ChangeLightingInstant(int lightState)
    {
        baseMat.SetFloat("_LerpTextureAB", 0);
        baseMatWind.SetFloat("_LerpTextureAB", 0);
        tainaMat.SetFloat("_LerpTextureAB", 0);
        sammyMat.SetFloat("_LerpTextureAB", 0);
        terrainMat.SetFloat("_LerpTextureAB", 0);
        
        baseMat.SetTexture("_TextureA", envTex[lightState]);
        baseMatWind.SetTexture("_TextureA", envTex[lightState]);
        tainaMat.SetTexture("_TextureA", tainaTex[lightState]);
        sammyMat.SetTexture("_TextureA", sammyTex[lightState]);
        terrainMat.SetColor("_ColorTop", listColor1[lightState]);
        terrainMat.SetColor("_ColorBot", listColor2[lightState]);
        
        baseMat.SetTexture("_TextureB", baseMindModeTex);
        baseMatWind.SetTexture("_TextureB", baseMindModeTex);
        tainaMat.SetTexture("_TextureB", baseMindModeTex);
        sammyMat.SetTexture("_TextureB", baseMindModeTex);
        terrainMat.SetColor("_ColorTopNight", baseMindModeColor1);
        terrainMat.SetColor("_ColorBotNight", baseMindModeColor2);
    }
}
