/*
 * On resolve, waits 0.01 s and unlocks TokenFlare from this object's transform, waiting for it to
 * finish. It then deactivates and saves the object and ends the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flare_6 : InteractiveObject
{
    PeterSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenFlare", "", transform);

        DeactivateAndSave();

        EndAction();
    }
}
