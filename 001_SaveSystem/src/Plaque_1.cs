/*
 * Unlocks TokenArchaeology from the plaque and ends the action a second later. Unlike the pulley,
 * it makes no DeactivateAndSave call.
 */
using System.Collections;
using UnityEngine;

public class Plaque_1 : InteractiveObject
{
    TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel1;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        yield return UnlockTokenFromScene("TokenArchaeology","",transform);
        yield return new WaitForSeconds(1);
        EndAction();
    }
}
