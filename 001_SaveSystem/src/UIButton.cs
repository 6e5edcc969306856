/*
 * Drives a clickable world-space button made of a box collider plus the sprites and TextMeshPro
 * texts found under it. Init must run before any show, hide or language call, because those calls
 * use the lists it fills. Show, ShowSlow and Hide fade every part with DOTween tweens whose ids
 * start with the object's name, and each of them first kills the running tweens so a new fade
 * replaces an old one. The dummy variants fade the visuals without enabling the collider or
 * setting active. Strings come from textID by index and are refreshed on showing and on language
 * change events.
 */
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;

public class UIButton : MonoBehaviour, IShowableSlow, IHideableInstant, IHideable
{
    [HideInInspector]
    public BoxCollider col;
    [HideInInspector]
    public List<SpriteRenderer> sprites;
    [HideInInspector]
    public List<TextMeshPro> texts;
    public UnityEvent callback;
    [HideInInspector]
    public bool active = false, noClick;
    /// <summary>
    /// textID[i] is the text key for texts[i]; texts past the end of this list keep their current
    /// string.
    /// </summary>
    public List<string> textID;
    SortingGroup sortingGroup;
    public bool noCursor = false;

    public virtual void Init()
    {
        col = transform.GetComponent<BoxCollider>();
        // GetComponentsInChildren includes the object's own components and, by default, only
        // children active at Init time, so the list order sets which textID entry each text gets.
        sprites = new List<SpriteRenderer>(transform.GetComponentsInChildren<SpriteRenderer>());
        texts = new List<TextMeshPro>(transform.GetComponentsInChildren<TextMeshPro>());
        sortingGroup = transform.GetComponent<SortingGroup>();
    }
    private void OnEnable()
    {
        SettingsManager.LanguageSettingsChangedEvent += OnLanguageSettingsEvent;
    }
    private void OnDisable()
    {
        SettingsManager.LanguageSettingsChangedEvent -= OnLanguageSettingsEvent;
    }

    public virtual void OnLanguageSettingsEvent()
    {
        for(int i = 0; i < texts.Count; ++i)
        {
            if (textID != null && textID.Count > i)
                texts[i].text = R.get.textManager.GetText(textID[i]);
        }
    }

    void OnMouseDown()
    {
        // In LEVEL state the click is reported first so the interaction manager does not count it
        // as a missed click.
        if (R.get.state == GameState.LEVEL)
            R.get.interactionManager.HasClickedOnSomething();
        // noClick still lets the click report happen but skips the haptic and the callback.
        if (!noClick)
            OnClick();
    }

    public virtual void OnClick()
    {
        MideNo.DoImpact(MideNo.ImpactFeedbackStyle.Heavy);
        callback.Invoke();
    }

    public virtual void SimpleHide()
    {
        // Killing without completing leaves the alpha where it is, so the new fade starts from the
        // current value; the dummy tag is killed too so a dummy fade-in cannot keep raising the
        // alpha.
        DOTween.Kill(transform.name + "ShowHideFade", false);
        DOTween.Kill(transform.name + "ShowHideFadeDummy", false);
        foreach (var sprite in sprites)
            sprite.DOFade(0f, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
        foreach (var text in texts)
            text.DOFade(0f, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
        col.enabled = false;
    }

    public virtual void Hide()
    {
        active = false;
        SimpleHide();
    }

    public virtual void HideAsDummy()
    {
        // A button shown with Show or ShowSlow is never faded out by a dummy hide.
        if (active) return;
        SimpleHide();
    }

    public virtual void HideInstant()
    {
        active = false;
        col.enabled = false;
        foreach (var sprite in sprites)
        {
            sprite.SetAlpha(0f);
            sprite.enabled = false;
        }
        foreach (var text in texts)
        {
            text.alpha = 0f;
            text.enabled = false;
        }
    }

    public virtual void Show()
    {
        DOTween.Kill(transform.name + "ShowHideFade", false);
        DOTween.Kill(transform.name + "ShowHideFadeDummy", false);
        foreach (var sprite in sprites)
        {
            sprite.enabled = true;
            sprite.DOFade(1f, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
        }
        for (int i = 0; i < texts.Count; ++i)
        {
            texts[i].enabled = true;
            // Texts start 0.075 s later and fade for 0.1 s, so they finish at 0.175 s, just after
            // the 0.15 s sprite fade.
            texts[i].DOFade(1f, 0.1f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade").SetDelay(0.075f);
            if (textID != null && textID.Count > i)
                texts[i].text = R.get.textManager.GetText(textID[i]);
        }
        col.enabled = true;
        active = true;
    }

    public virtual void ShowAsDummy()
    {
        // Only the dummy tag is killed, so a regular fade still running is not stopped.
        DOTween.Kill(transform.name + "ShowHideFadeDummy", false);
        foreach (var sprite in sprites)
        {
            sprite.enabled = true;
            sprite.DOFade(1f, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFadeDummy");
        }
        foreach (var text in texts)
        {
            text.enabled = true;
            text.DOFade(1f, 0.1f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFadeDummy").SetDelay(0.075f);
        }
    }

    public virtual void ShowSlow()
    {
        DOTween.Kill(transform.name + "ShowHideFade", false);
        DOTween.Kill(transform.name + "ShowHideFadeDummy", false);
        foreach (var sprite in sprites)
        {
            sprite.enabled = true;
            // Timings are doubled: sprites take 0.3 s, and texts fade for 0.2 s after a 0.15 s
            // delay, ending at 0.35 s.
            sprite.DOFade(1f, 0.3f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
        }
        foreach (var text in texts)
        {
            text.enabled = true;
            text.DOFade(1f, 0.2f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade").SetDelay(0.15f);
        }
        for (int i = 0; i < texts.Count; ++i)
        {
            if (textID != null && textID.Count > i)
                texts[i].text = R.get.textManager.GetText(textID[i]);
        }
        col.enabled = true;
        active = true;
    }

    public void Deactivate()
    {
        // Only clicking changes; the visuals are left as they are.
        col.enabled = false;
        active = false;
    }

    public void Activate()
    {
        active = true;
        col.enabled = true;
    }

    protected virtual void OnMouseOver()
    {
        // Unity calls this every frame while the pointer is over the collider.
        if (!noCursor)
            R.get.SetCursorClick();
    }

    protected virtual void OnMouseEnter()
    {
    }

    protected virtual void OnMouseExit()
    {
        // The base cursor is restored even when noCursor is set.
        R.get.SetCursorBase();
    }

    public void SetSortingLayer(string newLayer)
    {
        sortingGroup.sortingLayerName = newLayer;
    }
    public void ResetSortingLayer()
    {
        // This always sets "Default", not whatever layer was in place before SetSortingLayer.
        sortingGroup.sortingLayerName = "Default";
    }
}
