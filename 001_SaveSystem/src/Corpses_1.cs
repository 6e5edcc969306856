/*
 * Interactive object that, when resolved, unlocks TokenSurvivors from the scene at this transform.
 * It then calls DeactivateAndSave and ends the action.
 */
using System.Collections;
using UnityEngine;

public class Corpses_1 : InteractiveObject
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
        yield return UnlockTokenFromScene("TokenSurvivors", "", transform);
        DeactivateAndSave();
        EndAction();
    }
}
