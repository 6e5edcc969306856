/*
 * Shows a yes/no question over a background whose collider is enabled only while the prompt is
 * visible. Init links No to Hide once, and each Show replaces the Yes listeners with the given
 * action, so only the latest action runs. Yes does not hide the prompt unless that action does.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.Events;

public class UIConfirmationPrompt : MonoBehaviour, IHideableInstant, IHideable
{
    private SpriteRenderer background;
    private TextMeshPro questionText;
    private UIButton yesButton, noButton;
    private Collider bgCollider;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        bgCollider = background.GetComponent<Collider>();

        questionText = transform.Find("Question").GetComponent<TextMeshPro>();

        yesButton = transform.Find("Yes").GetComponent<UIButton>();
        yesButton.Init();

        noButton = transform.Find("No").GetComponent<UIButton>();
        noButton.Init();
        noButton.callback.AddListener(OnClickNoButton);
    }

    private void OnClickNoButton()
    {
        Hide();
    }

    public void Show(string question, UnityAction actionIfYes)
    {
        questionText.text = question;

        background.enabled = true;
        background.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);

        questionText.enabled = true;
        questionText.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);

        yesButton.Show();
        noButton.Show();

        bgCollider.enabled = true;

        // RemoveAllListeners clears only listeners added at runtime, not persistent ones set in
        // the inspector.
        yesButton.callback.RemoveAllListeners();
        yesButton.callback.AddListener(actionIfYes);

    }

    public void HideInstant()
    {
        background.enabled = false;
        background.SetAlpha(0f);

        questionText.enabled = false;
        questionText.alpha = 0f;

        yesButton.HideInstant();
        noButton.HideInstant();

        bgCollider.enabled = false;
    }

    public void Hide()
    {
        background.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);

        questionText.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);

        yesButton.Hide();
        noButton.Hide();

        // The collider turns off at once, while the fades still run for 0.15 s.
        bgCollider.enabled = false;

    }
}
