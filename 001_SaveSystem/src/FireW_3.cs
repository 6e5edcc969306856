/*
 * Makes the fire flare when used. The parent's "Fire" child grows over 0.45 s while a sound plays,
 * then after 0.42 s it eases back over 0.6 s to the scale read at Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FireW_3 : InteractiveObject {
    private WoodruffSceneLevel1 parentSceneType;

    Transform fire;
    MeshRenderer meshFire;
    Vector3 baseScale;
    Vector4 baseNoise;

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        fire = transform.parent.Find("Fire");
        meshFire = fire.GetComponent<MeshRenderer>();
        baseScale = fire.localScale;
        baseNoise = new Vector4(1f,0.3f,0.1f,0f);
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {

        yield return new WaitForSeconds(0.01f);

        // Example: a scale of (1,1,1) grows to 1.14 on every axis and then 1.71 in height, giving
        // (1.14,1.71,1.14).
        Vector3 endScale = fire.localScale * 1.14f;
        endScale.y *= 1.5f;
        fire.DOScale(endScale,0.45f).SetEase(Ease.InCubic);

        PlaySound("Fire");
        yield return new WaitForSeconds(0.25f);
        yield return new WaitForSeconds(0.17f);
        // Going back to baseScale rather than to the scale before the flare makes each flare
        // settle at the Init size.
        fire.DOScale(baseScale, 0.6f).SetEase(Ease.OutQuad); // on revient au départ
        yield return new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(0.2f);
        EndAction();
    }
}
