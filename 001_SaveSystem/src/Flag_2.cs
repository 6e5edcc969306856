/*
 * Makes the flag cloth gust when used and gives TokenWind if it is still locked. Init finds the
 * sibling "flag" Cloth and stores its starting external and random accelerations. The coroutine
 * tweens those values to a gust and back, so they must be read before any tween runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Flag_2 : InteractiveObject
{
    private WoodruffSceneLevel2 parentSceneType;
    private Cloth flag;

    private Vector3 baseAccel;
    private Vector3 baseRandom;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        flag = transform.parent.Find("flag").GetComponent<Cloth>();
        baseAccel = flag.externalAcceleration;
        baseRandom = flag.randomAcceleration;
        parentSceneType = parentScene as WoodruffSceneLevel2;
    }
    
    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        PlaySound("Flag");
        yield return new WaitForSeconds(0.2f);
        // After the 0.2 s lead-in, the gust rises over 0.6 s with OutCubic. The two waits below
        // total 0.6 s, so the 1.4 s InQuad return starts as the rise ends. The 1.65 s wait
        // outlasts that return by 0.25 s.
        DOTween.To(() => flag.externalAcceleration, x => flag.externalAcceleration = x, new Vector3(-50f, 10f, 0f), 0.6f).SetEase(Ease.OutCubic);
        DOTween.To(() => flag.randomAcceleration, x => flag.randomAcceleration = x, new Vector3(3f, 8f, 0f), 0.6f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => flag.externalAcceleration, x => flag.externalAcceleration = x, baseAccel, 1.4f).SetEase(Ease.InQuad);
        DOTween.To(() => flag.randomAcceleration, x => flag.randomAcceleration = x, baseRandom, 1.4f).SetEase(Ease.InQuad);
        yield return new WaitForSeconds(1.65f);

        if (!R.get.tokenManager.IsTokenUnlocked("TokenWind"))
        {
            yield return UnlockTokenFromScene("TokenWind", "", transform);
        }

        EndAction();
    }
}
