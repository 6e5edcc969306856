using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Effect played on the Scene HUD button when a new scene opens; HUDButton times it and stops it.
/// </summary>
public class FXNotifScene : MonoBehaviour
{
    private List<SpriteRenderer> sprites;

    public void Init()
    {
        sprites = new List<SpriteRenderer>(transform.GetComponentsInChildren<SpriteRenderer>());
        HideInstant();
    }

    public void Show()
    {
        DOTween.Kill("ShowHideFXNotifScene");
        foreach (SpriteRenderer sprite in sprites)
        {
            sprite.enabled = true;
            U.SetAlpha(sprite, 0f);
            sprite.DOFade(1f, 0.25f).SetEase(Ease.OutQuad).SetId("ShowHideFXNotifScene");
        }
    }

    /// <summary>
    /// Fades out in the 0.25 s that HUDButton waits before bringing its icons back.
    /// </summary>
    public void Hide()
    {
        DOTween.Kill("ShowHideFXNotifScene");
        foreach (SpriteRenderer sprite in sprites)
        {
            sprite.DOFade(0f, 0.25f).SetEase(Ease.InQuad).SetId("ShowHideFXNotifScene");
        }
    }

    /// <summary>
    /// Kills a running fade first, so a Show still fading in cannot bring the effect back.
    /// </summary>
    public void HideInstant()
    {
        DOTween.Kill("ShowHideFXNotifScene");
        foreach (SpriteRenderer sprite in sprites)
        {
            sprite.enabled = false;
            U.SetAlpha(sprite, 0f);
        }
    }
}
