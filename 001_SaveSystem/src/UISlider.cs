/*
 * A labelled slider that forwards cursor values through OnValueChange. Init wires the cursor,
 * label and bar found under fixed child paths, sets the label from the text manager and hides
 * everything at once. ShowSlow, Hide and HideInstant then fade or switch the label, bar and cursor
 * together.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.Events;

public class UISlider : MonoBehaviour, IShowableSlow, IHideable, IHideableInstant
{
    public string labelTextId;
    private UISliderCursor sliderCursor;
    private TextMeshPro text;
    private SpriteRenderer sliderBar;
    
    /// <summary>
    /// Receives the 0..1 value passed on by UISliderCursor through ValueChanged.
    /// </summary>
    public UnityEvent<float> OnValueChange;
    public void Init(float initialValue)
    {
        sliderCursor = transform.Find("Slider/Slider_cursor").GetComponent<UISliderCursor>();
        sliderCursor.Init(initialValue);

        text = transform.Find("Text").GetComponent<TextMeshPro>();
        text.text = R.get.textManager.GetText(labelTextId);
        sliderBar = transform.Find("Slider/Slider_bar").GetComponent<SpriteRenderer>();

        HideInstant();
    }
    private void OnEnable()
    {
        // The subscription is paired with the removal in OnDisable, so a disabled slider never
        // handles language changes; once Init has assigned text, enabling catches up on them.
        SettingsManager.LanguageSettingsChangedEvent += OnLanguageSettingsChangedEvent;
        if (text != null) OnLanguageSettingsChangedEvent();
    }
    private void OnDisable()
    {
        SettingsManager.LanguageSettingsChangedEvent -= OnLanguageSettingsChangedEvent;
    }

    void OnLanguageSettingsChangedEvent()
    {
        text.text = R.get.textManager.GetText(labelTextId);
    }



    public void ShowSlow()
    {
        sliderCursor.ShowSlow();
        text.enabled = true;
        text.DOFade(1, 0.1f).SetEase(Ease.InQuad);
        sliderBar.enabled = true;
        sliderBar.DOFade(1, 0.1f).SetEase(Ease.InQuad);
    }

    public void Hide()
    {
        sliderCursor.Hide();
        // The label is only faded, not disabled, while the bar is turned off at once; HideInstant
        // disables both.
        text.DOFade(0, 0.1f).SetEase(Ease.InQuad);
        sliderBar.enabled = false; ;
        sliderBar.SetAlpha(0);
    }

    public void HideInstant()
    {
        sliderCursor.HideInstant();
        text.enabled = false;
        text.alpha = 0;
        sliderBar.enabled = false; ;
        sliderBar.SetAlpha(0);
    }

    /// <summary>
    /// Called by the cursor on each frame in which its position changed while it was being dragged.
    /// </summary>
    public void ValueChanged(float newValue)
    {
        OnValueChange.Invoke(newValue);
    }
}
