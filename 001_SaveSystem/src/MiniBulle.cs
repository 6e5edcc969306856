/*
 * Shows a small icon bubble bound to a character, with a sprite set for dialog or mind. The
 * visible flag makes SetVisible and SetInvisible fade only on an actual change.
 */
using UnityEngine;
using DG.Tweening;

public class MiniBulle : MonoBehaviour {

    private SpriteRenderer icon;

    [HideInInspector] public InteractiveCharacter character;
    [HideInInspector] public bool isOn;
    /// <summary>
    /// Tracks the last SetVisible or SetInvisible call; HideInstant leaves it unchanged.
    /// </summary>
    private bool visible;

    public Sprite dialogSprite;
    public Sprite mindSprite;

    ////////////
    ////////////
    ////////////

    public void Init () {

        icon = transform.GetComponent<SpriteRenderer>();

    }

    public void SetOnCharacter (InteractiveCharacter _character) {
        character = _character;
        isOn = true;
    }

    public void Hide () {

        isOn = false;
        SetInvisible();
        HideIcon();

    }


    ///
    /// BULLE
    ///

    void ShowIcon () {

        // The tween id includes the object's name, so bubbles with the same name share an id and
        // cancel each other's fades.
        DOTween.Kill("ShowHideMiniBulle" + transform.name);
        icon.enabled = true; icon.DOFade(1f, 0.25f).SetEase(Ease.OutQuad).SetId("ShowHideMiniBulle" + transform.name);

    }

    void HideIcon () {

        DOTween.Kill("ShowHideMiniBulle" + transform.name);
        icon.enabled = false;
        icon.SetAlpha(0f);

    }

    /// <summary>
    /// visible stays as it was, so after this a SetVisible on a still-visible bubble does not fade
    /// the icon back.
    /// </summary>
    public void HideInstant () {

        icon.enabled = false;
        icon.SetAlpha(0f);

    }

    public void SetVisible () {

        if (!visible) ShowIcon();
        visible = true;

    }

    public void SetInvisible () {

        if (visible) HideIcon();
        visible = false;

    }

    public void SetOnDialog () {

        icon.sprite = dialogSprite;

    }

    public void SetOnMind () {

        icon.sprite = mindSprite;

    }


    ////////////
    ////////////
    ////////////

    private void Update () {

        // DEBUG

        if (Input.GetKeyDown(KeyCode.E)) {
            Debug.Log("bulle visible = " + visible.ToString() + "  isOn = " + isOn.ToString());
        }

    }

}
