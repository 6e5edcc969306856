/*
 * Init must run before Show or Hide, since it builds the button list they walk and wires each of
 * the five buttons to its UIManager click handler. The menu starts hidden. Show and Hide fade the
 * dimming background and show or hide every button, while isOn tracks the requested state.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Pause screen, opened and closed by UIManager.ShowEscapeMenu. Each button calls the UIManager
/// method it is named after; the button texts come from their textID.
/// </summary>
public class EscapeMenu : MonoBehaviour
{
    /// <summary>
    /// Flips at the start of Show and Hide, before any fade ends.
    /// </summary>
    [HideInInspector] public bool isOn;

    private SpriteRenderer background;
    private Collider col;
    private List<UIButton> buttons;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        // The background collider catches the clicks meant for what lies behind the menu.
        col = background.GetComponent<Collider>();

        buttons = new List<UIButton>();
        InitButton("ButtonQuitEscapeMenu", R.get.ui.ClickButtonQuitEscapeMenu);
        InitButton("ButtonBackToMenu", R.get.ui.ClickButtonBackToMenu);
        InitButton("ButtonQuitGame", R.get.ui.ClickButtonQuitGame);
        InitButton("ButtonFR", R.get.ui.ClickButtonFR);
        InitButton("ButtonEN", R.get.ui.ClickButtonEN);

        isOn = false;
        background.enabled = false;
        U.SetAlpha(background, 0f);
        col.enabled = false;
    }

    /// <summary>
    /// Finds a child by its exact name. Each button starts hidden.
    /// </summary>
    private void InitButton(string buttonName, UnityAction action)
    {
        UIButton button = transform.Find(buttonName).GetComponent<UIButton>();
        button.Init();
        button.HideInstant();
        button.callback.AddListener(action);
        buttons.Add(button);
    }

    public void Show()
    {
        isOn = true;
        // Killing the shared tween ID stops a Hide fade that is still running, so it cannot keep
        // lowering the alpha after Show.
        DOTween.Kill("ShowHideEscapeMenu");
        col.enabled = true;
        background.enabled = true;
        background.DOFade(0.775f, 0.2f).SetEase(Ease.OutQuad).SetId("ShowHideEscapeMenu");
        foreach (UIButton button in buttons)
        {
            button.Show();
        }
    }

    public void Hide()
    {
        isOn = false;
        DOTween.Kill("ShowHideEscapeMenu");
        col.enabled = false;
        // The collider turns off at once, so clicks reach the scene during the fade.
        background.DOFade(0f, 0.15f).SetEase(Ease.InQuad).SetId("ShowHideEscapeMenu");
        foreach (UIButton button in buttons)
        {
            button.Hide();
        }
    }
}
