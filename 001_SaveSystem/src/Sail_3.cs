/*
 * Makes a wind gust on the parent's "Voile" cloth. After a sound and 0.2 s, its external and
 * random accelerations tween to fixed gust values over 0.6 s. They then tween back over 1.4 s to
 * the values read at Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Sail_3 : InteractiveObject {
    private WoodruffSceneLevel3 parentSceneType;

    Cloth sail;
    Vector3 baseAccel, baseRandom;
    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        sail = transform.parent.Find("Voile").GetComponent<Cloth>();
        // valeurs de base
        baseAccel = sail.externalAcceleration;
        baseRandom = sail.randomAcceleration;

        parentSceneType = parentScene as WoodruffSceneLevel3;
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {

        PlaySound("Sail");
        yield return new WaitForSeconds(0.2f);
        // Both gust tweens run together, and the 0.4 s and 0.2 s waits match their 0.6 s length,
        // so the return begins at the peak.
        DOTween.To(() => sail.externalAcceleration, x => sail.externalAcceleration = x, new Vector3(-14, 4, 6),0.6f)
            .SetEase(Ease.OutCubic);
        DOTween.To(() => sail.randomAcceleration, x => sail.randomAcceleration = x, new Vector3(2,8,0), 0.6f)
            .SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => sail.externalAcceleration, x => sail.externalAcceleration = x, baseAccel, 1.4f)
            .SetEase(Ease.InQuad);
        DOTween.To(() => sail.randomAcceleration, x => sail.randomAcceleration = x, baseRandom, 1.4f)
            .SetEase(Ease.InQuad);
        // Waiting the whole 1.4 s keeps EndAction after the cloth is back at its rest values.
        yield return new WaitForSeconds(1.4f);
        EndAction();
    }
}
