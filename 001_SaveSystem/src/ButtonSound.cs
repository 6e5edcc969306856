/*
 * A ScaleButton that toggles the global audio mute. Init picks the icon from SoundManager.muted,
 * and each click swaps the icon and calls Mute or Unmute on R.get.audio according to that flag. On
 * hover the icon fades to white, and on exit it fades back to the colour captured at Init.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonSound : ScaleButton
{
    public Sprite soundOn;
    public Sprite soundOff;
    
    private Color baseColor;
    
    public override void Init()
    {
        base.Init();

        if (SoundManager.muted) sprites[0].sprite = soundOff;
        else sprites[0].sprite = soundOn;

        // Alpha is forced to 1, so the hover-out fade returns to a fully opaque colour even if the
        // sprite started faded.
        baseColor = sprites[0].color.WithAlpha(1);
    }


    public override void OnClick()
    {
        base.OnClick();

        if (SoundManager.muted)
        {
            sprites[0].sprite = soundOn;
            R.get.audio.Unmute();
        }
        else
        {
            sprites[0].sprite = soundOff;
            R.get.audio.Mute();
        }
    }
    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();

        // Both fades are tagged with the same id string, built from the object name.
        sprites[0].DOColor(Color.white, 0.175f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade");
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();

        sprites[0].DOColor(baseColor, 0.1f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade");
    }

}
