/*
 * Makes the sibling "Fire" object flare with a sound, settle back, then end the action. The flare
 * scales the current size by 1.12 and the height by a further 1.55, so (1,1,1) becomes (1.12,
 * 1.736, 1.12). The return tween targets the scale stored in Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Fire_5 : InteractiveObject
{
    private WoodruffSceneLevel1 parentSceneType;
    private Transform fire;
    private MeshRenderer meshFire;

    private Vector3 baseScale;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        fire = this.transform.parent.Find("Fire");
        meshFire = fire.GetComponent<MeshRenderer>();
        // Captured once, so repeated flares always settle back to this same size.
        baseScale = fire.localScale;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        Vector3 largeScale = fire.localScale * 1.12f;
        largeScale.y *= 1.55f;
        fire.DOScale(largeScale, 0.45f).SetEase(Ease.InCubic);
        PlaySound("Fire");

        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.17f);
        fire.DOScale(baseScale, 0.6f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(0.2f);
        EndAction();
    }
}
