/*
 * Interactive object that, when resolved, unlocks TokenFirepower from the scene at this transform
 * and waits for that to finish. It then calls DeactivateAndSave and ends the action.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Cannon_1 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        yield return UnlockTokenFromScene("TokenFirepower", "", transform);
        DeactivateAndSave();
        EndAction();
    }
}
