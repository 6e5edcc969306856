/*
 * Makes a wind gust on the parent's "flag" cloth. After a sound and 0.2 s, its external and random
 * accelerations tween to fixed gust values over 0.6 s. They then tween back over 1.4 s to the
 * values read at Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Flag_3 : InteractiveObject {
    private WoodruffSceneLevel3 parentSceneType;

    Cloth flag;
    Vector3 baseAccel, baseRandom;
    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        flag = transform.parent.Find("flag").GetComponent<Cloth>();
        // valeurs de base
        baseAccel = flag.externalAcceleration;
        baseRandom = flag.randomAcceleration;

        parentSceneType = parentScene as WoodruffSceneLevel3;
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {

        PlaySound("Flag");
        yield return new WaitForSeconds(0.2f);
        // Both tweens run together, and the 0.4 s and 0.2 s waits add up to their 0.6 s length, so
        // the return starts when the gust peaks.
        DOTween.To(() => flag.externalAcceleration, x => flag.externalAcceleration = x, new Vector3(-20, 6, 8),0.6f)
            .SetEase(Ease.OutCubic);
        DOTween.To(() => flag.randomAcceleration, x => flag.randomAcceleration = x, new Vector3(2,8,0), 0.6f)
            .SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => flag.externalAcceleration, x => flag.externalAcceleration = x, baseAccel, 1.4f)
            .SetEase(Ease.InQuad);
        DOTween.To(() => flag.randomAcceleration, x => flag.randomAcceleration = x, baseRandom, 1.4f)
            .SetEase(Ease.InQuad);
        // Waiting the full 1.4 s keeps EndAction after the cloth is back at its rest values.
        yield return new WaitForSeconds(1.4f);
        EndAction();
    }
}
