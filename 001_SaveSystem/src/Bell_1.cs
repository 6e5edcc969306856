/*
 * Interactive object that rings a bell. On resolve it plays the Bell sound and swings the sibling
 * Bell transform about its local Y axis, then ends the action.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Bell_1 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;
    Transform bell;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        bell = transform.parent.Find("Bell");
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        PlaySound("Bell");

        // The swing goes to 9, then to -4, then back to 0 degrees. The first two waits are
        // slightly shorter than their tweens, so each swing blends into the next. The last wait
        // equals its tween, so the action ends with the bell at rest.
        bell.DOLocalRotate(new Vector3(0, 9, 0), 0.3f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.26f);
        bell.DOLocalRotate(new Vector3(0, -4, 0), 0.75f).SetEase(Ease.InOutCubic);
        yield return new WaitForSeconds(0.7f);
        bell.DOLocalRotate(new Vector3(0, 0, 0), 0.42f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(0.42f);

        EndAction();
    }
}
