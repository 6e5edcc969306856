/*
 * Scene controller that keeps Taina, the zodiac, the pulley and the skulls in line with level 1's
 * state. Init finds the props by path, parks Taina on the zodiac holder and precomputes the raised
 * pulley pose. SetOnState animates the change when the level reaches a new state.
 * SetOnStateFromSave applies the same end result instantly when a save is restored, reusing
 * SetOnState where that work is already instant. The remaining methods are animation triggers and
 * zodiac or pulley moves called by interactions, and OnEnterPlan ties the Skulls interaction to
 * plan 2.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TainaSceneLevel1 : Scene
{
    Level1 parentLevelType;

    Transform zodiac = null;
    Transform tainaHolderZodiac = null;
    Transform tainaHolderBoat = null;
    Transform zodiacHolderBase = null;
    Transform zodiacHolderBoat = null;

    GameObject skull1 = null;
    GameObject skull2 = null;

    Transform corde = null;
    Transform panier = null;

    Vector3 baseScaleCorde;
    Vector3 basePositionPanier = Vector3.zero;
    Vector3 upScaleCorde;
    Vector3 upPositionPanier = Vector3.zero;

    public override void Init()
    {
        base.Init();

        // Plans 1 and 2 start locked. They are re-enabled at TAINA_ON_BOAT and PULLEY_UP, both
        // live and from a save.
        listPlans[1].activated = false;
        listPlans[2].activated = false;

        skull1 = transform.Find("Objects/Boat/Mecanisme/Mecanisme_fouille/panier/Skull1").gameObject;
        skull2 = transform.Find("Objects/Boat/Mecanisme/Mecanisme_fouille/panier/Skull2").gameObject;

        parentLevelType = parentLevel as Level1;
        tainaHolderZodiac = transform.Find("Objects/ZodiacHolder/Zodiac/TainaHolder");
        tainaHolderBoat = transform.Find("Objects/Boat/TainaHolder");
        zodiacHolderBase = transform.Find("Objects/ZodiacHolder");
        zodiacHolderBoat = transform.Find("Objects/Boat/ZodiacHolder");
        zodiac = transform.Find("Objects/ZodiacHolder/Zodiac");

        // Taina is parented under the zodiac and zeroed, so she travels with it when the zodiac is
        // anchored or released.
        dicoCharacters["Taina"].transform.parent = tainaHolderZodiac;
        dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
        dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;

        corde = transform.Find("Objects/Boat/Mecanisme/Mecanisme_fouille/corde2");
        panier = transform.Find("Objects/Boat/Mecanisme/Mecanisme_fouille/panier");

        // The rest pose comes from the scene. The raised pose keeps the corde's X and Y scale and
        // sets only its Z scale to 0.288. The panier moves to a fixed local position.
        baseScaleCorde = corde.localScale;
        basePositionPanier = panier.localPosition;

        upScaleCorde = new Vector3(baseScaleCorde.x, baseScaleCorde.y, 0.288f);
        upPositionPanier = new Vector3(-0.0674f, 0, -0.0527f);
    }

    public override void EnterScene()
    {
        base.EnterScene();
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();

        // The Intro interaction only fires while the level is still at TAINA_BASE, so entering the
        // scene again later does not replay it.
        if (parentLevelType.levelState == Level1.TAINA_BASE)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    /// <summary>
    /// Animated transitions for a new level state. A state without a case here changes nothing.
    /// </summary>
    public void SetOnState(int newState)
    {
        switch (newState)
        {
            case Level1.TAINA_ON_BOAT:
            {
                // Taina moves from the zodiac holder to the boat holder and is forced into Idle.
                // Plan 1 unlocks.
                dicoCharacters["Taina"].transform.parent = tainaHolderBoat;
                dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
                dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Taina"].animator.Play("Idle");
                listPlans[1].activated = true;
                R.get.ui.shouldShowIntroRight = true;
                break;
            }
            case Level1.PULLEY_UP:
            {
                // The corde and panier tween over 2.75 s to the raised pose built in Init. Plan 2
                // unlocks and Pulley2 becomes active.
                panier.DOLocalMove(upPositionPanier, 2.75f).SetEase(Ease.InOutSine);
                corde.DOScale(upScaleCorde, 2.75f).SetEase(Ease.InOutSine);
                listPlans[2].activated = true;
                R.get.ui.shouldShowIntroRight = true;
                dicoInteractions["Pulley2"].Activate();
                break;
            }
            case Level1.WOODRUFF_CLOSED:
            {
                skull1.SetActive(false);
                skull2.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Restores a saved state with no tweens. It relies on the transforms found in Init, so it must
    /// run after Init.
    /// </summary>
    public void SetOnStateFromSave(int newState)
    {
        switch (newState)
        {
            // TAINA_OK_INTRO has no case in SetOnState. Here Taina is only set to idle and her
            // hands are emptied.
            case Level1.TAINA_OK_INTRO:
            {
                SetTainaIdle();
                TainaHidePhone();
                break;
            }
            case Level1.TAINA_ON_BOAT:
            {
                SetOnState(newState);
                break;
            }
            case Level1.PULLEY_UP:
            {
                // The raised pulley pose is set directly. The zodiac is snapped onto its base
                // holder, which is the end pose of ReleaseZodiac.
                panier.localPosition = upPositionPanier;
                corde.localScale = upScaleCorde;
                listPlans[2].activated = true;
                dicoInteractions["Pulley2"].Activate();

                ReleaseZodiacFromSave();

                break;
            }
            case Level1.WOODRUFF_OPENED:
            {
                (R.get.level as Level1).sceneWoodruff.activated = true;
                break;
            }
            case Level1.WOODRUFF_CLOSED:
            {
                SetOnState(newState);
                break;
            }
        }
    }

    public void PulleyStuck()
    {
        StartCoroutine(AnimPulleyStuck());
    }

    /// <summary>
    /// Shakes the raised panier twice. Each shake nudges it 0.003 along local Z over 0.17 s, then
    /// returns it over 0.34 s after a 0.17 s delay. The second sound and shake therefore start once
    /// the first 0.51 s cycle has ended.
    /// </summary>
    IEnumerator AnimPulleyStuck()
    {
        R.get.audio.PlayOneShot("PulleyStuck");
        panier.DOLocalMove(upPositionPanier + new Vector3(0, 0, 0.003f), 0.17f).SetEase(Ease.InSine);
        panier.DOLocalMove(upPositionPanier, 0.34f).SetEase(Ease.InOutQuad).SetDelay(0.17f);
        yield return new WaitForSeconds(0.51f);
        R.get.audio.PlayOneShot("PulleyStuck");
        panier.DOLocalMove(upPositionPanier + new Vector3(0, 0, 0.003f), 0.17f).SetEase(Ease.InSine);
        panier.DOLocalMove(upPositionPanier, 0.34f).SetEase(Ease.InOutQuad).SetDelay(0.17f);
    }

    public void TainaHidePhone()
    {
        dicoCharacters["Taina"].EmptyHands();
    }

    public void SetTainaIdle()
    {
        dicoCharacters["Taina"].animator.SetTrigger("SetOnIdle");
    }
    public void SetAlanIdle()
    {
        dicoCharacters["Alan"].animator.SetTrigger("SetOnIdle");
    }

    public void SetTainaClimb()
    {
        R.get.audio.Play("TainaLadder");
        dicoCharacters["Taina"].animator.SetTrigger("SetOnBoatClimbing");
    }

    public void SetJeffreyActivate()
    {
        dicoCharacters["Jeffrey"].animator.SetTrigger("SetOnActivate");
    }

    /// <summary>
    /// Taina's climb trigger fires 2 s into the 3 s anchoring tween.
    /// </summary>
    IEnumerator AnimSetTainaClimb()
    {
        zodiac.parent = zodiacHolderBoat;
        zodiac.DOLocalMove(Vector3.zero, 3).SetEase(Ease.InOutBack);
        zodiac.DOLocalRotate(Vector3.zero, 3).SetEase(Ease.InOutBack);

        yield return new WaitForSeconds(2);
        dicoCharacters["Taina"].animator.SetTrigger("SetOnBoatClimbing");
    }

    /// <summary>
    /// Assigning the parent keeps the world pose. Tweening the local position and rotation to zero
    /// therefore glides the zodiac onto the boat holder over 3 s, carrying Taina with it.
    /// </summary>
    public void AnchorZodiac()
    {
        zodiac.parent = zodiacHolderBoat;
        zodiac.DOLocalMove(Vector3.zero, 3).SetEase(Ease.InOutBack);
        zodiac.DOLocalRotate(Vector3.zero, 3).SetEase(Ease.InOutBack);
    }

    /// <summary>
    /// This is the reverse of AnchorZodiac: the zodiac glides back to its base holder over 3.5 s.
    /// </summary>
    public void ReleaseZodiac()
    {
        zodiac.parent = zodiacHolderBase;
        zodiac.DOLocalMove(Vector3.zero, 3.5f).SetEase(Ease.InOutCubic);
        zodiac.DOLocalRotate(Vector3.zero, 3.5f).SetEase(Ease.InOutCubic);
    }

    /// <summary>
    /// Instant form of ReleaseZodiac, used when restoring a save.
    /// </summary>
    public void ReleaseZodiacFromSave()
    {
        zodiac.parent = zodiacHolderBase;
        zodiac.localPosition = Vector3.zero;
        zodiac.localEulerAngles = Vector3.zero;
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();

        // Skulls is clickable only on plan 2, the plan unlocked when the pulley goes up. Entering
        // any other plan turns it off again.
        if (currentPlanID == 2)
        {
            dicoInteractions["Skulls"].Activate();
        }
        else
        {
            dicoInteractions["Skulls"].Deactivate();
        }
    }
}
