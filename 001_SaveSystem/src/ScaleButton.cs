/*
 * Scales the button to 1.06 on hover and back to 1 on exit, each over 0.15 s.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleButton : UIButton
{
    public override void Init()
    {
        base.Init();
    }
    protected override void OnMouseEnter()
    {
        base.OnMouseEnter();
        // Both tweens share an id built from the object's name.
        transform.DOScale(1.06f, 0.15f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade");
    }

    protected override void OnMouseExit()
    {
        base.OnMouseExit();
        transform.DOScale(1f, 0.15f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade");
    }
}
