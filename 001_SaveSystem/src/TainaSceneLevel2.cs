/*
 * Runs the Taina scene of level 2. It holds this scene's progress flags, switches the "Caisse" box
 * interaction on or off, and replays box and Taina states from a save. It also shrinks or restores
 * four foam objects as the view moves to and from the map. Init must run first, since it caches
 * the parent level and the foam transforms the other methods use. Box activation is recomputed on
 * entering a plan and after the box opens, live or from a save.
 */
using UnityEngine;
using DG.Tweening;

public class TainaSceneLevel2 : Scene
{
    [HideInInspector] public Level2 parentLevelType;
    
    [HideInInspector] public bool okTokenArtefacts = false;
    [HideInInspector] public bool okSammyConvaincu = false;
    [HideInInspector] public bool okArtefacts = false;
    [HideInInspector] public bool okArtefactsVu = false;
    [HideInInspector] public bool okTainaSeenMoney = false;
    [HideInInspector] public bool okOpenedWoodruff = false;

    [HideInInspector] public bool okGravureTrident = false;
    [HideInInspector] public bool okGravureCoeur = false;
    [HideInInspector] public bool okGravureSimon = false;
    [HideInInspector] public bool okGravureCrucifix = false;
    [HideInInspector] public bool okGravureWilliam = false;
    [HideInInspector] public bool okGravureBrokenCircle = false;
    [HideInInspector] public bool okTokenGravureTaina = false;
    [HideInInspector] public int sammyRefusal = 0;
    [HideInInspector] public bool okOpenedBox = false;

    Transform foam1;
    Transform foam2;
    Transform foam3;
    Transform foam4;

    public override void Init()
    {
        base.Init();
        parentLevelType = parentLevel as Level2;

        // Plan 1 starts active. The box stays off here until RefreshCaisseActivation turns it on
        // while plan 1 is current.
        listPlans[1].activated = true;
        dicoInteractions["Caisse"].Deactivate();
        
        foam1 = transform.Find("Objects/Zodiac/Foam1");
        foam2 = transform.Find("Objects/Zodiac/Foam2");
        foam3 = transform.Find("Objects/Zodiac/Foam3");
        foam4 = transform.Find("Objects/Zodiac/Foam4");
    }

    public override void EnterScene()
    {
        base.EnterScene();
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();
        
        // The intro is resolved automatically only while the level is still in TAINA_BASE.
        if (parentLevelType.levelState == Level2.TAINA_BASE)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    public void SetOnState(int newState)
    {
        switch (newState)
        {
            // A live opening plays a sound, opens the box, triggers Sammy's SetOnActivate and then
            // re-evaluates the box; other states do nothing here.
            case Level2.BOX_OPENED:
                R.get.audio.Play("Cardboard");
                (dicoInteractions["Caisse"] as Caisse_2).OpenBox();
                dicoCharacters["Sammy"].animator.SetTrigger("SetOnActivate");
                RefreshCaisseActivation();
                break;
        }
    }

    public void SetOnStateFromSave(int newState)
    {
        // A save restore skips the sound and Sammy trigger. TAINA_INTRO_FINISHED sets Taina idle
        // with empty hands, and BOX_OPENED uses OpenBoxFromSave before re-evaluating the box.
        switch (newState)
        {
            case Level2.TAINA_INTRO_FINISHED:
                SetTainaIdle();
                TainaHidePhone();
                break;
            case Level2.BOX_OPENED:
                (dicoInteractions["Caisse"] as Caisse_2).OpenBoxFromSave();
                RefreshCaisseActivation();
                break;
        }
    }

    public void TainaHidePhone()
    {
        dicoCharacters["Taina"].EmptyHands();
    }

    public void SetTainaIdle()
    {
        dicoCharacters["Taina"].animator.SetTrigger("SetOnIdle");
    }
    
    public void SetTainaLookDown()
    {
        dicoCharacters["Taina"].animator.SetTrigger("SetOnLookDown");
    }

    public void ShowSymbolGlow()
    {
        // Reads the glow from the current focus view, so a focus with a "Cont/Glow" child must be
        // showing. It fades in over 1 s, then the second tween, delayed 1 s, fades out over 0.5 s.
        SpriteRenderer glow = R.get.ui.currentFocus.transform.Find("Cont/Glow").GetComponent<SpriteRenderer>();
        glow.DOFade(1f, 1f).SetEase(Ease.OutQuad);
        glow.DOFade(0f, 0.5f).SetEase(Ease.InQuad).SetDelay(1f);
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();
        RefreshCaisseActivation();
    }

    public void RefreshCaisseActivation()
    {
        Token tokenBox = R.get.tokenManager.GetTokenFromScene("TokenBox", R.get.level.currentSceneID);
        Token tokenArtefacts = R.get.tokenManager.GetTokenFromScene("TokenArtefacts", R.get.level.currentSceneID);

        // The box is active only on plan 1, while TokenBox is locked or while the box is opened
        // and TokenArtefacts is locked. Example: with TokenBox unlocked, state BOX_OPENED and
        // TokenArtefacts locked, the box is active. Once TokenArtefacts unlocks, both terms are
        // false and it deactivates.
        bool artefactsStillInBox = parentLevelType.levelState == Level2.BOX_OPENED && tokenArtefacts.unlocked == false;
        bool shouldActivateCaisse = tokenBox.unlocked == false || artefactsStillInBox;
        if (currentPlanID == 1 && shouldActivateCaisse)
        {
            dicoInteractions["Caisse"].Activate();
        }

        else
        {
            dicoInteractions["Caisse"].Deactivate();
        }
    }

    public override void OnTweenToMap()
    {
        base.OnTweenToMap();

        // Foam shrinks to zero over 0.25 s here. OnSetOnMap snaps it to zero with no tween, and
        // OnExitMap grows it back to scale 1 over 0.25 s.
        foam1.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
        foam2.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
        foam3.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
        foam4.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
    }

    public override void OnSetOnMap()
    {
        base.OnSetOnMap();

        foam1.localScale = Vector3.zero;
        foam2.localScale = Vector3.zero;
        foam3.localScale = Vector3.zero;
        foam4.localScale = Vector3.zero;
    }

    public override void OnExitMap()
    {
        base.OnExitMap();

        foam1.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
        foam2.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
        foam3.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
        foam4.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
    }
}
