/*
 * Makes the sibling "Fire" object flare up and settle when resolved. Init caches its transform,
 * renderer and starting scale. The coroutine tweens the scale up, plays the "Fire" sound, then
 * tweens back to the cached scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Fire_6 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;
    Transform fire;
    MeshRenderer meshFire;
    Vector3 baseScale;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        fire = transform.parent.Find("Fire");
        meshFire = fire.GetComponent<MeshRenderer>();
        baseScale = fire.localScale;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        // Growth starts from the current scale, not baseScale. From (1,1,1) this gives (1.12,
        // 1.736, 1.12).
        Vector3 newScale = fire.transform.localScale * 1.12f;
        newScale.y = newScale.y * 1.55f;
        fire.DOScale(newScale, 0.45f).SetEase(Ease.InCubic);

        PlaySound("Fire");

        yield return new WaitForSeconds(0.25f);

        yield return new WaitForSeconds(0.17f);

        fire.DOScale(baseScale, 0.6f).SetEase(Ease.OutQuad);

        // These 0.4 + 0.2 s of waits equal the 0.6 s shrink, so the action ends when the fire is
        // back at its base size.
        yield return  new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(0.2f);

        EndAction();
    }
}
