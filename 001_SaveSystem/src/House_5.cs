/*
 * When resolved, unlocks "TokenVillage" from this object's transform and waits for that unlock to
 * finish. It then deactivates and saves the object and ends the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class House_5 : InteractiveObject
{
    private TainaSceneLevel1 parentSceneType;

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
        yield return UnlockTokenFromScene("TokenVillage", "", transform);
        DeactivateAndSave();
        EndAction();
    }

}
