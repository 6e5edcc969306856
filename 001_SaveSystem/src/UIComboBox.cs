/*
 * Cycles a selection through optionTexts with two arrow UIButtons found by child name, and shows
 * the chosen option next to a translated label. The three-argument Init stores the options, the
 * index and whether the options are text keys, then runs the plain Init, which clamps the index,
 * fills both texts and prepares the arrows hidden. An arrow press wraps the index, cross-fades the
 * shown text and passes the new index to OnValueChange at once, before the fade ends.
 * translateOptions is set only by the three-argument Init; otherwise the options are shown as
 * written.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using TMPro;

public class UIComboBox : MonoBehaviour, IShowableSlow, IHideable, IHideableInstant
{
    public string labelTextID;
    public string[] optionTexts;
    private int selectedOption;

    private UIButton leftArrowButton;
    private UIButton rightArrowButton;

    private TextMeshPro displayingText;
    private TextMeshPro labelText;
    private SpriteRenderer cartelBg;

    public UnityEvent<int> OnValueChange;

    private bool translateOptions; 

    public void Init()
    {
        displayingText = transform.Find("TextSelectedOption").GetComponent<TextMeshPro>();
        
        // This clamps into range: 5 with three options becomes 2, and -1 becomes 0. At least one
        // option is needed, or the index becomes -1.
        selectedOption = Mathf.Min(Mathf.Max(0, selectedOption), optionTexts.Length - 1);

        displayingText.text = translateOptions ? R.get.textManager.GetText(optionTexts[selectedOption]) : optionTexts[selectedOption];

        labelText = transform.Find("TextLabel").GetComponent<TextMeshPro>();
        labelText.text = R.get.textManager.GetText(labelTextID);

        
        cartelBg = transform.Find("BackgroundSelection").GetComponent<SpriteRenderer>();

        leftArrowButton = transform.Find("SmallArrow_Left").GetComponent<UIButton>();
        // UIButton builds its tween ids from its transform name, so the prefix keeps the arrows of
        // different combo boxes from killing each other's fades.
        leftArrowButton.name = name + "_" + leftArrowButton.name;
        leftArrowButton.Init();
        // The arrows start invisible and unclickable until ShowSlow.
        leftArrowButton.HideInstant();
        // Listeners are added on every Init call, removed in OnDisable and added back in OnEnable,
        // so calling Init twice while enabled makes one press step twice.
        leftArrowButton.callback.AddListener(OnLeftArrowPressed);

        rightArrowButton = transform.Find("SmallArrow_Right").GetComponent<UIButton>();
        rightArrowButton.name = name + "_" + rightArrowButton.name;
        rightArrowButton.Init();
        rightArrowButton.HideInstant();
        rightArrowButton.callback.AddListener(OnRightArrowPressed);
    }

    private void OnEnable()
    {
        SettingsManager.LanguageSettingsChangedEvent += OnLanguageSettingsChanged;

        // Before Init there is nothing to put back; after it, the texts catch up on a language
        // changed while disabled and the arrows get back the listeners that OnDisable removed.
        if (rightArrowButton == null || leftArrowButton == null)
            return;
        OnLanguageSettingsChanged();
        rightArrowButton.callback.AddListener(OnRightArrowPressed);
        leftArrowButton.callback.AddListener(OnLeftArrowPressed);
    }

    private void OnLanguageSettingsChanged()
    {
        labelText.text = R.get.textManager.GetText(labelTextID);
        displayingText.text = translateOptions ? R.get.textManager.GetText(optionTexts[selectedOption]) : optionTexts[selectedOption];
    }

    public void Init(string[] optionTexts, int selectedOption, bool usingTranslation = false)
    {
        this.translateOptions = usingTranslation;
        this.optionTexts = optionTexts;
        this.selectedOption = selectedOption;

        this.Init();
    }

    private void OnDisable()
    {
        SettingsManager.LanguageSettingsChangedEvent -= OnLanguageSettingsChanged;
        
        if (rightArrowButton == null || leftArrowButton == null)
            return;


        rightArrowButton.callback.RemoveListener(OnRightArrowPressed);
        leftArrowButton.callback.RemoveListener(OnLeftArrowPressed);
    }

    public void OnRightArrowPressed()
    {       
        // With three options, index 2 wraps to 0.
        selectedOption = (selectedOption + 1) % optionTexts.Length;
        TransitionToNewOption();
        OnValueChange.Invoke(selectedOption);
    }

    private void OnLeftArrowPressed()
    {
        // With three options, index 0 wraps to 2.
        selectedOption = (selectedOption - 1) < 0 ? optionTexts.Length - 1 : selectedOption - 1;
        TransitionToNewOption();
        OnValueChange.Invoke(selectedOption);
    } 

    private void TransitionToNewOption()
    {
        // The string is read only when the fade-out completes, so after quick presses the latest
        // index is shown.
        displayingText.DOFade(0f, 0.15f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            displayingText.text = translateOptions ? R.get.textManager.GetText(optionTexts[selectedOption]) : optionTexts[selectedOption];
            // This undoes a HideInstant that disabled the renderer.
            displayingText.enabled = true;
            displayingText.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
        });
    }

    public void ShowSlow()
    {
        // The label is not refreshed here; it relies on Init and on language change events.
        leftArrowButton.ShowSlow();
        rightArrowButton.ShowSlow();

        displayingText.enabled = true;
        displayingText.DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
        labelText.enabled = true;
        labelText.DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
        cartelBg.enabled = true;
        cartelBg.DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
    }

    public void Hide()
    {
        leftArrowButton.Hide();
        rightArrowButton.Hide();
        // Renderers stay enabled at alpha 0, while HideInstant disables them.
        displayingText.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
        labelText.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
        cartelBg.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
    }

    public void HideInstant()
    {
        leftArrowButton.HideInstant();
        rightArrowButton.HideInstant();
        displayingText.enabled = false;
        displayingText.alpha = 0f;
        labelText.enabled = false;
        labelText.alpha = 0f;
        cartelBg.enabled = false;
        cartelBg.SetAlpha(0f);
    }
}
