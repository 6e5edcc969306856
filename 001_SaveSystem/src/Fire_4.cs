/*
 * Plays a flare-up on two sibling fire objects, found by name under this object's parent, and
 * unlocks TokenFire the first time. Each flame is scaled up and then tweened back to the scale
 * recorded in Init. The second flame lags the first by 0.1 s.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Fire_4 : InteractiveObject
{
    private Transform fire1;
    private Transform fire2;

    private Vector3 baseScale1;
    private Vector3 baseScale2;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        fire1 = transform.parent.Find("Fire");
        fire2 = transform.parent.Find("Fire (1)");

        // The original scales are captured once here, so each later resolve shrinks back to the
        // same size and repeated flares never build up.
        baseScale1 = fire1.localScale;
        baseScale2 = fire2.localScale;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        // The growth is computed from the current scale, for example (1,1,1) × 1.14 gives 1.14,
        // and y × 1.2 gives 1.368: a taller, slightly wider flame over 0.35 s.
        Vector3 grownScale1 = fire1.localScale * 1.14f;
        grownScale1.y *= 1.2f;
        fire1.DOScale(grownScale1, 0.35f).SetEase(Ease.InCubic);

        PlaySound("Fire");

        yield return new WaitForSeconds(0.1f);

        Vector3 grownScale2 = fire2.localScale * 1.14f;
        grownScale2.y *= 1.2f;
        fire2.DOScale(grownScale2, 0.35f).SetEase(Ease.InCubic);

        yield return new WaitForSeconds(0.1f);

        yield return new WaitForSeconds(0.17f);

        fire1.DOScale(baseScale1, 0.6f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.1f);

        fire2.DOScale(baseScale2, 0.6f).SetEase(Ease.OutQuad);

        // This 0.6 s wait matches fire2's shrink tween, so the token unlock happens after both
        // flames are back to base size.
        yield return new WaitForSeconds(0.6f);

        // The check stops a second unlock on later resolves; the flare itself still plays each
        // time.
        if (!R.get.tokenManager.IsTokenUnlocked("TokenFire"))
        {
            yield return UnlockTokenFromScene("TokenFire", "", transform);
        }

        EndAction();
    }
}
