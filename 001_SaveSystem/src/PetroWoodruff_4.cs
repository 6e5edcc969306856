/*
 * Runs when the Woodruff petroglyph is resolved: after a brief delay it unlocks TokenSymbols from
 * this transform. It then deactivates itself with a save, so it cannot be resolved again after a
 * reload, and ends the action.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class PetroWoodruff_4 : InteractiveObject
{
    private WoodruffSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel4;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenSymbols", "", transform);
        DeactivateAndSave();

        EndAction();
    }

}
