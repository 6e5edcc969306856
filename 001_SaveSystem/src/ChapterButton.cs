/*
 * Runs one chapter-select button on top of the shared UI button base. Init caches the Text,
 * Background, SmallDot and BigDot children and must run before Show, ShowSlow or any hover
 * handler. Show and ShowSlow relabel the button from the text manager with the chapter number,
 * size the background and collider through AutosizeCartel, then fade in the big dot for unlocked
 * chapters or the small dot for locked ones. Hover handlers return early for locked chapters.
 * Tween ids built from object names let each call kill the fades still running from an earlier
 * call.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class ChapterButton : UIButton
{
    /// <summary>
    /// Chapter number appended after the localized label, so ID 3 with the text "Chapter" gives
    /// "Chapter 3".
    /// </summary>
    public int ID;
    [HideInInspector]
    public bool unlocked;
    private TextMeshPro text;
    private SpriteRenderer background;
    private SpriteRenderer smallDot;
    private SpriteRenderer bigDot;
    Color textBaseColor;
    /// <summary>
    /// Written by AutosizeCartel as the rendered label width in local units.
    /// </summary>
    [HideInInspector] public float textWidth;

    public override void OnLanguageSettingsEvent()
    {

        // Only indexes that have a matching textID entry are relabelled, so when textID is shorter
        // than texts the extra texts keep their content.
        for (int i = 0; i < texts.Count; i++)
        {
            if (textID != null && textID.Count > i)
            {
                texts[i].text = R.get.textManager.GetText(textID[i]) + " " + ID;
            }


        }

    }

    public override void Init()
    {
        base.Init();
        text = transform.Find("Text").GetComponent<TextMeshPro>();
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        // Background starts transparent and is faded in only on hover.
        background.SetAlpha(0);
        smallDot = transform.Find("SmallDot").GetComponent<SpriteRenderer>();
        bigDot = transform.Find("BigDot").GetComponent<SpriteRenderer>();
        // Alpha is forced to 1 so Show can fade up from 0 and OnMouseExit can return to a fully
        // opaque colour.
        textBaseColor = text.color.WithAlpha(1);
        text.text += ID;
    }

    public override void Show()
    {
        if (textID != null && textID.Count > 0)
        {
            text.text = R.get.textManager.GetText(textID[0]) + " " + ID;
        }
        // Text starts invisible; the fade below takes it to 1 when unlocked and keeps it at 0 when
        // locked, so a locked chapter shows only its small dot and has no collider.
        text.color = textBaseColor.WithAlpha(0);
        AutosizeCartel();
        // Kills fades left from an earlier show so they don't fight the new ones.
        DOTween.Kill(transform.name + text.name + "ShowHideFade");
        DOTween.Kill(transform.name + text.name + "ShowHideFadeDummy");
        text.enabled = true;

        if (unlocked)
        {
            bigDot.enabled = true;
            bigDot.DOFade(1, 0.15f).SetEase(Ease.InQuad).SetDelay(0.075f);
            text.DOFade(1, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + text.name + "ShowHideFade").SetDelay(0.075f);
            col.enabled = true;
        }
        else
        {
            smallDot.enabled = true;
            smallDot.DOFade(1, 0.15f).SetEase(Ease.InQuad).SetDelay(0.075f);
            text.DOFade(0, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + text.name + "ShowHideFade").SetDelay(0.075f);
            col.enabled = false;
        }

        active = true;
    }

    public override void ShowSlow()
    {
        if (textID != null && textID.Count > 0)
        {
            text.text = R.get.textManager.GetText(textID[0]) + " " + ID;
        }
        AutosizeCartel();
        DOTween.Kill(transform.name + text.name + "ShowHideFade");
        DOTween.Kill(transform.name + text.name + "ShowHideFadeDummy");
        text.enabled = true;

        // Text alpha is not reset here, so the fade starts from its current value; the branch
        // below then fades text to 1 or, for locked chapters, to 0.5.
        text.DOFade(1, 0.35f).SetEase(Ease.InQuad).SetId(transform.name + text.name + "ShowHideFade").SetDelay(0.075f);


        if (unlocked)
        {
            bigDot.enabled = true;
            bigDot.DOFade(1, 0.35f).SetEase(Ease.InQuad).SetDelay(0.075f);
            text.DOFade(1, 0.35f).SetEase(Ease.InQuad).SetId(transform.name + text.name + "ShowHideFade").SetDelay(0.075f);
        }
        else
        {
            smallDot.enabled = true;
            smallDot.DOFade(1, 0.35f).SetEase(Ease.InQuad).SetDelay(0.075f);
            text.DOFade(0.5f, 0.35f).SetEase(Ease.InQuad).SetId(transform.name + text.name + "ShowHideFade").SetDelay(0.075f);
        }

        // Unlike Show, the collider is enabled for locked chapters as well.
        col.enabled = true;
        active = true;
    }

    protected override void OnMouseOver()
    {
        // Locked chapters keep the normal cursor.
        if (unlocked == false)
        {
            return;
        }
        if (noCursor == false)
        {
            R.get.SetCursorClick();

        }
    }

    protected override void OnMouseEnter()
    {
        if (unlocked == false)
        {
            return;
        }
        base.OnMouseEnter();
        // These ids use transform.name alone, so they are separate from the show and hide text
        // fades, and the two sets don't cancel each other.
        DOTween.Kill(transform.name + "ShowHideFade");
        DOTween.Kill(transform.name + "ShowHideFadeDummy");
        background.enabled = true;
        // Starts at 1.1 and shrinks to 1 in 0.175 s for a short pop-in.
        background.transform.localScale = Vector3.one * 1.1f;
        background.transform.DOScale(1, 0.175f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
        background.DOFade(1, 0.175f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");

        text.DOColor(Color.white, 0.175f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade");
        // The click sound plays only while in the main menu state.
        if (R.get.state == GameState.MAINMENU)
        {
            R.get.audio.PlayOneShot("Clic2");

        }
    }

    protected override void OnMouseExit()
    {
        if (unlocked == false)
        {
            return;
        }
        base.OnMouseExit();
        if (active == true)
        {

            DOTween.Kill(transform.name + "ShowHideFade");
            // Scale is snapped back because the scale tween was just killed partway.
            background.transform.localScale = Vector3.one;
            background.DOFade(0, 0.1f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
            text.DOColor(textBaseColor, 0.1f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade");

        }
    }


    public void AutosizeCartel()
    {
        text.enabled = true;

        // Update the text's mesh
        text.ForceMeshUpdate();

        // Get the size the text occupies
        textWidth = text.GetRenderedValues(false).x;
        // Both values come from the mesh rebuilt by ForceMeshUpdate, so they match the current
        // label.
        float textHeight = text.GetRenderedValues(false).y;

        // 1 is a magic number to add some extra padding on the sides, but you can tweak the value as needed

        background.size = new Vector2(textWidth + 1, textHeight + 0.2f);
        // Magic numbers here again but it's necessary to center the text
        Vector3 colliderSize = background.size * 1.16f;
        // With text 4 wide and 1 high, the background becomes 5 by 1.2 and the collider 5.8 by
        // 1.392, centred at x 2.61.
        col.center = new Vector3(colliderSize.x * 0.45f, col.center.y, col.center.z);

        col.size = colliderSize;
    }


}
