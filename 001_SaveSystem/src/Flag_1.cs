/*
 * Interactive object that makes the sibling Flag cloth flap. It plays the Flag sound, then tweens
 * the cloth's external and random acceleration to gust values over 0.6 s. It then tweens both back
 * to the values read in Init over 1.4 s and ends the action.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Flag_1 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;
    Cloth flag;
    Vector3 baseAccel;
    Vector3 baseRandom;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        flag = transform.parent.Find("Flag").GetComponent<Cloth>();
        // The rest accelerations are read once here. They are the targets the gust returns to.
        baseAccel = flag.externalAcceleration;
        baseRandom = flag.randomAcceleration;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        PlaySound("Flag");
        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => flag.externalAcceleration, x => flag.externalAcceleration = x, new Vector3(-50.0f, 20.0f, 5.0f), 0.6f).SetEase(Ease.OutCubic);
        DOTween.To(() => flag.randomAcceleration, x => flag.randomAcceleration = x, new Vector3(2.0f, 8.0f, 2.0f), 0.6f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(0.2f);
        // The return tweens start 0.6 s after the gust tweens began, exactly when those finish.
        // The 1.4 s wait matches their duration, so the action ends with the cloth back at its
        // rest wind.
        DOTween.To(() => flag.externalAcceleration, x => flag.externalAcceleration = x, baseAccel, 1.4f).SetEase(Ease.InQuad);
        DOTween.To(() => flag.randomAcceleration, x => flag.randomAcceleration = x, baseRandom, 1.4f).SetEase(Ease.InQuad);
        yield return new WaitForSeconds(1.4f);
        EndAction();
    }
}
