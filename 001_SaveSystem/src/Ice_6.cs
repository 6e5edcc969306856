/*
 * On resolve, waits 0.01 s and unlocks TokenIce from this object's transform, waiting for it to
 * finish. It then deactivates and saves the object and ends the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ice_6 : InteractiveObject
{
    TainaSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenIce", "", transform);

        DeactivateAndSave();

        EndAction();
    }
}
