/*
 * Interactive object that makes the sibling Fire mesh flare. On resolve it scales the fire up and
 * plays the Fire sound, then tweens it back to the scale read in Init before ending the action.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Fire_1 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;
    Transform fire;
    MeshRenderer meshFire;
    Vector3 baseScale = Vector3.zero;
    Vector4 baseNoise = Vector4.zero;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        fire = transform.parent.Find("Fire");
        meshFire = fire.GetComponent<MeshRenderer>();
        // The rest scale is captured once, so every flare shrinks back to this scale even if it
        // started from a larger one.
        baseScale = fire.localScale;
        baseNoise = new Vector4(0.1f, 1.0f, 0.1f, 0.0f);
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        // The flare grows from the current scale by 1.14 on each axis, and Y gets a further 1.45.
        // For example, a unit scale becomes (1.14, 1.653, 1.14).
        Vector3 scaleUp = fire.localScale * 1.14f;
        scaleUp.y *= 1.45f;
        fire.DOScale(scaleUp, 0.35f).SetEase(Ease.InCubic);

        PlaySound("Fire");

        yield return new WaitForSeconds(0.15f);

        yield return new WaitForSeconds(0.17f);

        fire.DOScale(baseScale, 0.6f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(0.2f);

        EndAction();
    }
}
