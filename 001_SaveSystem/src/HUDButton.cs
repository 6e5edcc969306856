/*
 * Drives one clickable HUD button made of a background sprite, a set of icon sprites and a
 * notification badge, all faded, scaled and rotated with DOTween. Init must run first: it caches
 * the child renderers and the icon rest positions, then hides everything, so Show, ShowWithIntro,
 * the hide methods and the mouse handlers all rely on fields it fills. Visibility is tracked by
 * three flags (active, isVisible and the collider's enabled state) that the show and hide methods
 * set together. SetNotif only records whether a badge is wanted and whether it should pop in; Show
 * or ShowWithIntro later reads those flags to pick the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Rendering;

/// <summary>
/// Tweens are grouped by string IDs built from the object's name, so killing an ID also stops
/// matching tweens on any other object with the same name.
/// </summary>
public class HUDButton : MonoBehaviour {
    [HideInInspector]
    public Collider col;
    /// <summary>
    /// Filled in child order by Init; listBaseIconPos holds each icon's rest position at the same
    /// index.
    /// </summary>
    List<SpriteRenderer> icons;
    SpriteRenderer background;
    SpriteRenderer notif;

    public UnityEvent callback;
    public string ID;
    [HideInInspector]
    public bool active = false;
    public bool noClick;

    SortingGroup sortingGroup;

    /// <summary>
    /// Background Z rotation captured at Init, the angle OnMouseExit rotates back to and the base
    /// for the hover tilt.
    /// </summary>
    float baseBackRotZ;
    /// <summary>
    /// hasNotif is whether a badge is wanted; shouldTweenNotif asks the next Show to play the
    /// pop-in instead of a plain fade.
    /// </summary>
    bool hasNotif;
    bool shouldTweenNotif;

    List<Vector3> listBaseIconPos;

    /// <summary>
    /// Only looked up and used when ID is "Scene".
    /// </summary>
    FXNotifScene fxScene;
    Coroutine fxSceneCoroutine;

    [HideInInspector]
    public bool isVisible = false;

    /// <summary>
    /// The Icons, Background and Notif children must exist, or the lookups throw before any field
    /// the other methods use is set.
    /// </summary>
    public virtual void Init() {
        col = transform.GetComponent<Collider>();
        icons = new List<SpriteRenderer>(transform.Find("Icons").GetComponentsInChildren<SpriteRenderer>());
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        notif = transform.Find("Notif").GetComponent<SpriteRenderer>();
        sortingGroup = transform.GetComponent<SortingGroup>();

        baseBackRotZ = background.transform.rotation.eulerAngles.z;

        listBaseIconPos = new List<Vector3>();
        foreach(SpriteRenderer sr in icons) {
            listBaseIconPos.Add(sr.transform.localPosition);
        }

        if(ID == "Scene") {
            fxScene = transform.Find("FXNotifScene").GetComponent<FXNotifScene>();
            fxScene.Init();
        }

        // Leaves the button invisible, inactive and unclickable until Show or ShowWithIntro is
        // called.
        HideInstant();
    }

    /// <summary>
    /// Clicks during the LEVEL state are still reported to the interaction manager when noClick
    /// blocks the callback.
    /// </summary>
    void OnMouseDown() {
        if(!noClick) {
            OnClick();
        }
        if(R.get.state == GameState.LEVEL) {
            R.get.interactionManager.HasClickedOnSomething();
        }
    }

    public virtual void OnClick() {
        MideNo.DoImpact(MideNo.ImpactFeedbackStyle.Rigid);

        callback.Invoke();
    }

    /// <summary>
    /// Fades everything out over 0.15s and turns off the collider, but leaves active untouched,
    /// which is why Hide and HideAsDummy wrap it.
    /// </summary>
    public virtual void SimpleHide() {
        // Stops running hover and show tweens first so they cannot fight the fade-out.
        DOTween.Kill($"{transform.name}Hover", false);
        DOTween.Kill($"{transform.name}ShowHideFade", false);

        if(ID == "Scene") {
            // Stops a scene badge sequence that is still running, so it cannot fade the icons back
            // in after the hide.
            if(fxSceneCoroutine != null) {
                StopCoroutine(fxSceneCoroutine);
            }
            fxScene.HideInstant();
        }

        foreach(SpriteRenderer sr in icons) {
            sr.DOFade(0f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
        }
        background.DOFade(0f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
        notif.DOFade(0f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");

        col.enabled = false;
        isVisible = false;
    }

    public virtual void Hide() {
        active = false;
        SimpleHide();
        
    }

    /// <summary>
    /// Hides only when the button is not active; an active button stays visible and active keeps
    /// its value.
    /// </summary>
    public virtual void HideAsDummy() {
        if(active) {
            return;
        }
        SimpleHide();
    }

    /// <summary>
    /// Sets the alpha at once with no tween, so it suits Init, where nothing is running yet.
    /// </summary>
    public virtual void HideInstant() {
        active = false;
        isVisible = false;
        col.enabled = false;
        for(int i = 0; i < icons.Count; i++) {
            U.SetAlpha(icons[i], 0f);
        }
        U.SetAlpha(background, 0f);
        U.SetAlpha(notif, 0f);
    }

    public virtual void Show() {
        DOTween.Kill($"{transform.name}ShowHideFade", false);
        DOTween.Kill($"{transform.name}ShowHideFadeDummy", false);
        for(int i = 0; i < icons.Count; i++) {
            // For the "Scene" button only icons 0 and 1 are shown unless the level ID is 6; with
            // three icons and level ID 5, index 2 stays hidden.
            if(ID != "Scene" || R.get.level.ID == 6 || i < 2) {
                icons[i].enabled = true;
                icons[i].DOFade(1f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
            }
        }
        background.enabled = true;
        background.DOFade(1f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");

        // A pending pop-in plays once and then shouldTweenNotif is cleared; otherwise the badge
        // fades straight in at its resting scale of 1.15.
        if(hasNotif) {
            if(shouldTweenNotif) {
                //Play notif animation
                if(ID == "Scene") {
                    if(fxSceneCoroutine != null) {
                        StopCoroutine(fxSceneCoroutine);
                    }
                    // The scene button replaces a plain badge pop with the timed sequence in
                    // AnimShowNotifScene; an older run is stopped first so two cannot overlap.
                    fxSceneCoroutine = StartCoroutine(AnimShowNotifScene());

                    shouldTweenNotif = false;
                } else {
                    notif.enabled = true;
                    U.SetAlpha(notif, 0f);
                    notif.transform.localScale = Vector3.one * 0.4f;
                    // The 0.3s delay lets the button's own 0.15s fade finish before the badge
                    // grows from 0.4 to 1.15.
                    notif.DOFade(1f, 0.1f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade").SetDelay(0.3f);
                    notif.transform.DOScale(1.15f, 0.45f).SetEase(Ease.OutSine).SetId($"{transform.name}ShowHideFade").SetDelay(0.3f);

                    shouldTweenNotif = false;
                }
            } else {
                notif.enabled = true;
                notif.transform.localScale = Vector3.one * 1.15f;
                notif.DOFade(1f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
            }
        }
        

        isVisible = true;
        col.enabled = true;
        active = true;
    }

    /// <summary>
    /// Runs about 3.45s: 0.35s wait, icons and badge fade out, 0.15s, effect shows with its sound,
    /// 2.7s hold, effect hides, 0.25s, then icons and badge return.
    /// </summary>
    IEnumerator AnimShowNotifScene() {
        yield return new WaitForSeconds(0.35f);

        for(int i = 0; i < icons.Count; i++) {
            // Applies the same icon filter as Show, so an icon Show left hidden is not touched
            // here either.
            if(ID != "Scene" || R.get.level.ID == 6 || i < 2) {
                icons[i].DOFade(0f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
            }
        }

        HideNotif();

        yield return new WaitForSeconds(0.15f);

        fxScene.Show();
        R.get.audio.Play("FXScene");

        yield return new WaitForSeconds(2.7f);

        fxScene.Hide();

        yield return new WaitForSeconds(0.25f);

        for(int i = 0; i < icons.Count; i++) {
            if(ID != "Scene" || R.get.level.ID == 6 || i < 2) {
                icons[i].enabled = true;
                icons[i].DOFade(1f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
            }
        }

        ShowNotif();
    }

    /// <summary>
    /// Restarts from scale 0.4 so every call replays the pop, which ends at 1.1 rather than the
    /// 1.15 used by Show.
    /// </summary>
    void ShowNotif() {
        notif.transform.localScale = Vector3.one * 0.4f;
        notif.enabled = true;
        notif.DOFade(1f, 0.1f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
        notif.transform.DOScale(1.1f, 0.45f).SetEase(Ease.OutSine).SetId($"{transform.name}ShowHideFade");
    }

    void HideNotif() {
        notif.DOFade(0f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
    }

    /// <summary>
    /// SetNotif(true) on a button without a badge pops it now if the button is on screen, and also
    /// sets shouldTweenNotif so the next Show pops it again. A repeat call with forceTween false
    /// changes nothing. SetNotif(false) when no badge is set only stores false.
    /// </summary>
    public void SetNotif(bool shouldShowNotif, bool forceTween = false) {
        if(shouldShowNotif) {
            if(!hasNotif || forceTween) {
                if(active && isVisible) {
                    ShowNotif();
                }
                shouldTweenNotif = true;
            }
        } else {
            if(hasNotif) {
                if(active && isVisible) {
                    HideNotif();
                }
                shouldTweenNotif = false;
            }
        }
        hasNotif = shouldShowNotif;
    }

    /// <summary>
    /// Changes clickability only; no sprite is faded or hidden.
    /// </summary>
    public void Deactivate() {
        col.enabled = false;
        active = false;
    }

    public void Activate() {
        active = true;
        col.enabled = true;
    }

    protected virtual void OnMouseOver() {
        R.get.SetCursorClick();
    }

    /// <summary>
    /// Returns background, icons and badge to their rest scale, rotation and position; the badge's
    /// rest scale is 1.15, matching Show.
    /// </summary>
    protected virtual void OnMouseExit() {
        R.get.SetCursorBase();

        DOTween.Kill($"{transform.name}Hover", false);

        background.transform.DOScale(1f, 0.15f).SetEase(Ease.InCubic).SetId($"{transform.name}Hover");
        background.transform.DOLocalRotate(new Vector3(0, 0, baseBackRotZ), 0.15f, RotateMode.Fast).SetEase(Ease.InCubic).SetId($"{transform.name}Hover");

        for(int i = 0; i < icons.Count; i++) {
            icons[i].transform.DOScale(1f, 0.15f).SetEase(Ease.InCubic).SetId($"{transform.name}Hover");
            icons[i].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f, RotateMode.Fast).SetEase(Ease.InCubic).SetId($"{transform.name}Hover");
            // Depends on icons and listBaseIconPos sharing indices, as set in Init.
            icons[i].transform.DOLocalMove(listBaseIconPos[i], 0.15f).SetEase(Ease.InCubic).SetId($"{transform.name}Hover");
        }

        notif.transform.DOScale(1.15f, 0.15f).SetEase(Ease.InCubic).SetId($"{transform.name}Hover");
    }

    protected virtual void OnMouseEnter() {
        R.get.SetCursorClick();

        DOTween.Kill($"{transform.name}Hover", false);

        background.transform.DOScale(1.04f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");

        // With baseBackRotZ 0 the tilt is 4 degrees, and for "RotateRight" the whole sum is
        // negated to -4; with a base of 10 it becomes 14, or -14.
        float hoverAngleZ = baseBackRotZ + 4;
        if(ID == "RotateRight") {
            hoverAngleZ *= -1;
        }
        background.transform.DOLocalRotate(new Vector3(0, 0, hoverAngleZ), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");

        notif.transform.DOScale(1.03f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");

        // Each ID gives its first icon its own scale and tilt; IDs not listed get only the
        // background and badge hover.
        switch(ID) {
            case "Pause":
                icons[0].transform.DOScale(1.14f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                icons[0].transform.DOLocalRotate(new Vector3(0, 0, -1.5f), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                break;
            case "RotateRight":
                icons[0].transform.DOScale(1.12f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                icons[0].transform.DOLocalRotate(new Vector3(0, 0, 5f), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                break;
            case "RotateLeft":
                icons[0].transform.DOScale(1.12f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                icons[0].transform.DOLocalRotate(new Vector3(0, 0, -5f), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                break;
            case "Obj":
                icons[0].transform.DOScale(1.14f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                icons[0].transform.DOLocalRotate(new Vector3(0, 0, -2.5f), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                break;
            case "Scene":
                icons[0].transform.DOScale(1.14f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                icons[0].transform.DOLocalRotate(new Vector3(0, 0, 1f), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");

                icons[1].transform.DOScale(1.14f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                icons[1].transform.DOLocalRotate(new Vector3(0, 0, -8f), 0.25f, RotateMode.Fast).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");

                // Matches the icon filter in Show: the third icon is animated only when level ID 6
                // shows it, and needs at least three icons.
                if(R.get.level.ID == 6) {
                    icons[2].transform.DOScale(1.14f, 0.25f).SetEase(Ease.OutCubic).SetId($"{transform.name}Hover");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Like Show, but adds a scale-down of the whole button and a colour change on the first icon,
    /// and never runs the scene badge sequence.
    /// </summary>
    public void ShowWithIntro() {
        DOTween.Kill($"{transform.name}ShowHideFade", false);
        DOTween.Kill($"{transform.name}ShowHideFadeDummy", false);
        for(int i = 0; i < icons.Count; i++) {
            if(ID != "Scene" || R.get.level.ID == 6 || i < 2) {
                icons[i].enabled = true;
                icons[i].DOFade(1f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
            }
        }
        background.enabled = true;
        background.DOFade(1f, 0.1f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");

        transform.localScale = Vector3.one * 1.6f;
        // This tween has no ID, so the Kill calls in this class do not stop it.
        transform.DOScale(1f, 0.65f).SetEase(Ease.OutBack);
        // Starts the first icon fully transparent before its delayed colour tween.
        icons[0].color = U.HexToColor("3450ff").WithAlpha(0f);
        icons[0].DOColor(U.HexToColor("929DE2"), 0.45f).SetEase(Ease.OutCubic).SetDelay(0.2f);

        if(hasNotif) {
            if(shouldTweenNotif) {
                notif.enabled = true;
                U.SetAlpha(notif, 0f);
                notif.transform.localScale = Vector3.one * 0.4f;
                notif.DOFade(1f, 0.1f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade").SetDelay(0.3f);
                notif.transform.DOScale(1.15f, 0.45f).SetEase(Ease.OutSine).SetId($"{transform.name}ShowHideFade").SetDelay(0.3f);

                shouldTweenNotif = false;
            } else {
                notif.enabled = true;
                notif.DOFade(1f, 0.15f).SetEase(Ease.OutCubic).SetId($"{transform.name}ShowHideFade");
            }
        }

        isVisible = true;
        col.enabled = true;
        active = true;
    }

    public void SetSortingLayer(string newLayer) {
        sortingGroup.sortingLayerName = newLayer;
    }

    public void ResetSortingLayer() {
        // Sets the sorting group back to the "Default" layer; SetSortingLayer accepts any layer
        // name.
        sortingGroup.sortingLayerName = "Default";
    }
}
