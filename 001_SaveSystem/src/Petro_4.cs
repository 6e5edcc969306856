/*
 * On resolve, unlocks "TokenPetroglyphs" from this transform. It then calls DeactivateAllPetro on
 * the parent PeterSceneLevel4 before deactivating and saving itself and ending the action.
 */
using UnityEngine;
using System.Collections;

public class Petro_4 : InteractiveObject
{
    PeterSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel4;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenPetroglyphs", "", transform);

        // The scene-wide deactivation runs before this object's own DeactivateAndSave.
        parentSceneType.DeactivateAllPetro();
        DeactivateAndSave();
        EndAction();
    }
}
