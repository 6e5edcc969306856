/*
 * Gusts the sail cloth when used and gives TokenWind if it is still locked. Init takes the Cloth
 * on the parent transform and stores its starting external and random accelerations. The coroutine
 * tweens those values toward a gust and then back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Sail_2 : InteractiveObject
{
    private WoodruffSceneLevel2 parentSceneType;
    private Cloth sail;

    private Vector3 baseAccel;
    private Vector3 baseRandom;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        sail = transform.parent.GetComponent<Cloth>();
        baseAccel = sail.externalAcceleration;
        baseRandom = sail.randomAcceleration;
        parentSceneType = parentScene as WoodruffSceneLevel2;
    }
    
    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        PlaySound("Sail");
        yield return new WaitForSeconds(0.2f);
        // After the 0.2 s sound lead-in, the gust rises over 0.6 s with OutCubic. The two waits
        // below total 0.6 s, so the 1.4 s InQuad return starts as the rise ends. The 1.65 s wait
        // outlasts that return by 0.25 s.
        DOTween.To(() => sail.externalAcceleration, x => sail.externalAcceleration = x, new Vector3(-50f, 10f, 0f), 0.6f).SetEase(Ease.OutCubic);
        DOTween.To(() => sail.randomAcceleration, x => sail.randomAcceleration = x, new Vector3(3f, 8f, 0f), 0.6f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => sail.externalAcceleration, x => sail.externalAcceleration = x, baseAccel, 1.4f).SetEase(Ease.InQuad);
        DOTween.To(() => sail.randomAcceleration, x => sail.randomAcceleration = x, baseRandom, 1.4f).SetEase(Ease.InQuad);
        yield return new WaitForSeconds(1.65f);

        if (!R.get.tokenManager.IsTokenUnlocked("TokenWind"))
        {
            yield return UnlockTokenFromScene("TokenWind", "", transform);
        }

        EndAction();
    }
}
