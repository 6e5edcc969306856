/*
 * Runs when the cannon is resolved: it unlocks TokenCannon from this transform, sets the
 * cannon-found flag on level4, then deactivates itself with a save and ends the action.
 */
using System.Collections;
using UnityEngine;

public class Canon_4 : InteractiveObject
{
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

        yield return UnlockTokenFromScene("TokenCannon", "", transform);

        level4.SetOkFoundCannon();

        DeactivateAndSave();

        EndAction();
    }
}
