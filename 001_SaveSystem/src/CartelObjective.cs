/*
 * Manages an objective sign made of a SpriteRenderer back ("BackCartel") and a TextMeshPro label
 * ("Desc"). Init must run first. It records whether the sign sits left of its parent's origin
 * (flipped), takes the initial back width as the width cap and the initial height as the base
 * height, and stores an x anchor. Setup sizes the back to the text and repositions the sign,
 * leaving the label hidden at alpha 0 in the given colour. ShowActive fades the sign to full
 * opacity and ShowCompleted to a dimmed one; Hide makes everything invisible at once.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CartelObjective: MonoBehaviour
{
    public Sprite backCartel1;
    public Sprite backCartel2;

    SpriteRenderer backCartel;
    TextMeshPro desc;

    float maxSizeX;
    float baseSizeY;
    bool flipped;
    float baseXPos;

    public void Init()
    {
        backCartel = transform.Find("BackCartel").GetComponent<SpriteRenderer>();
        desc = transform.Find("Desc").GetComponent<TextMeshPro>();

        if (transform.localPosition.x < 0)
        {
            flipped = true;
        }
        else flipped = false;

        if (flipped)
        {
            // For a flipped sign, this stores the negated right edge, so PlaceOnX can keep that
            // edge fixed as the width changes.
            baseXPos = -(transform.localPosition.x + (backCartel.size.x));
        }
        else
        {
            baseXPos = transform.localPosition.x;
        }

        maxSizeX = backCartel.size.x;
        baseSizeY = backCartel.size.y;

    }

    public void ShowActive()
    {
        backCartel.enabled = true;
        backCartel.DOFade(1, 0.3f).SetEase(Ease.OutQuad);
        desc.enabled = true;
        desc.DOFade(1, 0.3f).SetEase(Ease.OutQuad);
    }

    public void ShowCompleted()
    {
        backCartel.enabled = true;
        backCartel.DOFade(0.5f, 0.3f).SetEase(Ease.OutQuad);
        desc.enabled = true;
        desc.DOFade(0.25f, 0.3f).SetEase(Ease.OutQuad);
    }

    public void Hide()
    {
        HideInstant();
    }

    public void HideInstant()
    {
        backCartel.enabled = false;
        U.SetAlpha(backCartel, 0);
        desc.enabled = false;
        desc.alpha = 0;
    }

    public void SetText(string newText)
    {
        desc.text = newText;
        desc.ForceMeshUpdate();
    }


    public void Setup(string text, Color color)
    {
        desc.enabled = true;
        desc.alpha = 1;
        // The width is set to 20 before measuring, so the text's natural width is read on a wide
        // rect.
        desc.rectTransform.sizeDelta = new Vector2(20, desc.rectTransform.sizeDelta.y);
        desc.text = text;
        desc.ForceMeshUpdate();
        
        // Space for text is the initial back width minus 1.95 units of padding.
        var maxTextWidth = maxSizeX - 1.95f;

        var textWidth = desc.GetRenderedValues(false).x;

        if (textWidth > maxTextWidth) {
            backCartel.sprite = backCartel2;
            // Example: with maxSizeX 8, text 7 units wide exceeds the 6.05 limit. The back becomes
            // 7/1.4 + 1.95 = 6.95 wide and 1.4 high, and the text rect shrinks to 5.0 × 0.7, so
            // the text wraps.
            backCartel.size = new Vector2((textWidth / 1.4f) + 1.95f, 1.4f);
            // The back never grows past its initial width.
            if (backCartel.size.x > maxSizeX) {
                backCartel.size = new Vector2(maxSizeX, backCartel.size.y); 
            }
            desc.rectTransform.sizeDelta = new Vector2(backCartel.size.x- 1.95f, 0.7f);
            desc.transform.localPosition = new Vector3(backCartel.transform.localPosition.x+1.04f, backCartel.size.y*0.24f, desc.transform.localPosition.z);
            desc.ForceMeshUpdate();
            // If the wrapped text is still taller than 0.9, auto-sizing is turned on to make it
            // fit.
            if (desc.GetRenderedValues(false).y > 0.9f)
            {
                desc.enableAutoSizing = true;
            }

        } else{
            // Short text gets the first sprite at its initial height, 2.15 units wider than the text.
            backCartel.sprite = backCartel1;
            backCartel.size = new Vector2(textWidth + 2.15f, baseSizeY);
            desc.enableAutoSizing = false;
            desc.transform.localPosition = new Vector3(backCartel.transform.localPosition.x+1.04f, backCartel.size.y*0.24f, desc.transform.localPosition.z);
        }

        // The position is set after the size, because a flipped sign's x depends on the final
        // width.
        PlaceOnX();

        desc.enabled = false;
        desc.color = color;
        // Alpha is set after color because assigning color also sets alpha; the label stays
        // disabled until ShowActive or ShowCompleted enables it.
        desc.alpha = 0;
    }

    public void PlaceOnX()
    {
        if (flipped)
        {
            // Example: with x0 of -10 and a width of 8, baseXPos is 2; a new width of 5 gives x =
            // -2 - 5 = -7, so the right edge stays at -2.
            transform.localPosition = new Vector3(-baseXPos - backCartel.size.x, transform.localPosition.y, transform.localPosition.z);
        }
        else transform.localPosition = new Vector3(baseXPos, transform.localPosition.y, transform.localPosition.z);
    }
}
