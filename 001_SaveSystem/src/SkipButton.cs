/*
 * Button whose label shows one entry of the inherited textID list, chosen by SetTextID, with
 * background and collider sized to the rendered text. Hovering scales it up and recolors the
 * label, and in a cutscene pauses the skip timer until the pointer leaves. Language changes
 * refresh all inherited texts and the chosen label, then resize.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkipButton : UIButton
{
    private TextMeshPro text;
    private SpriteRenderer background;
    private Color textBaseColor;
    /// <summary>
    /// Index into textID of the label's entry; an index past the list leaves the label text
    /// unchanged.
    /// </summary>
    private int numberTextID;
    [HideInInspector]
    public float textWidth;

    public override void OnLanguageSettingsEvent()
    {
        for (int i = 0; i < this.texts.Count; i++)
        {
            if (this.textID != null && this.textID.Count > i)
            {
                this.texts[i].text = R.get.textManager.GetText(this.textID[i]);
            }
        }
        // The entry chosen by SetTextID stays shown, as in Show.
        if (this.textID != null && this.textID.Count > this.numberTextID)
        {
            this.text.text = R.get.textManager.GetText(this.textID[this.numberTextID]);
        }
        this.AutosizeCartel();
    }

    public override void Init()
    {
        base.Init();
        this.numberTextID = 0;
        this.text = base.transform.Find("Text").GetComponent<TextMeshPro>();
        this.background = base.transform.Find("Background").GetComponent<SpriteRenderer>();
        this.background.SetAlpha(0f);
        // Stored fully opaque, so leaving hover restores an opaque label whatever alpha it had at
        // Init.
        this.textBaseColor = this.text.color.WithAlpha(1f);
    }

    public override void Show()
    {
        if (this.textID != null && this.textID.Count > this.numberTextID)
        {
            this.text.text = R.get.textManager.GetText(this.textID[this.numberTextID]);
        }

        this.AutosizeCartel();
        base.Show();
    }

    public override void ShowSlow()
    {
        if (this.textID != null && this.textID.Count > this.numberTextID)
        {
            this.text.text = R.get.textManager.GetText(this.textID[this.numberTextID]);
        }

        this.AutosizeCartel();
        base.ShowSlow();
    }

    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();
        if (this.active)
        {
            if (R.get.state == GameState.CUTSCENE)
            {
                R.get.cutscene.PauseTimerButtonSkip();
            }

            // Tween ids are the object name plus a suffix; killing them first lets the hover
            // tweens replace any running scale or fade, and the color tween reuses the fade id so
            // killing that id also stops it.
            DOTween.Kill(base.transform.name + "ShowHideFade");
            DOTween.Kill(base.transform.name + "ShowHideFadeDummy");
            DOTween.Kill(base.transform.name + "Hover");
            base.transform.transform.DOScale(1.12f, 0.25f).SetEase(Ease.OutQuad).SetId(base.transform.name + "Hover");
            this.text.DOColor(U.HexToColor("7C7CF8"), 0.175f).SetEase(Ease.OutQuad).SetId(base.transform.name + "ShowHideFade");
            if (R.get.state == GameState.MAINMENU)
            {
                R.get.audio.PlayOneShot("Clic2");
            }
        }
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
        if (this.active)
        {
            if (R.get.state == GameState.CUTSCENE)
            {
                R.get.cutscene.StartTimerButtonSkip();
            }

            DOTween.Kill(base.transform.name + "ShowHideFade");
            DOTween.Kill(base.transform.name + "Hover");
            base.transform.transform.DOScale(1f, 0.1f).SetEase(Ease.OutQuad).SetId(base.transform.name + "Hover");
            this.text.DOColor(this.textBaseColor, 0.1f).SetEase(Ease.OutQuad).SetId(base.transform.name + "ShowHideFade");
        }
    }

    public void AutosizeCartel()
    {
        // The text is enabled and its mesh rebuilt so GetRenderedValues measures the current
        // string; for 4 x 0.6 units the background becomes 5.15 x 0.75 and the collider 4.635 x
        // 0.675 with zero depth, since the two-component size widens to three.
        this.text.enabled = true;
        this.text.ForceMeshUpdate();
        this.textWidth = this.text.GetRenderedValues().x;
        float height = this.text.GetRenderedValues().y;
        this.background.size = new Vector3(this.textWidth + 1.15f, height + 0.15f);
        Vector3 colliderSize = this.background.size * 0.9f;
        this.col.size = colliderSize;
    }

    public void SetTextID(int _textID)
    {
        // Only stores the index; the label changes on the next Show, ShowSlow or language event.
        this.numberTextID = _textID;
    }
}
