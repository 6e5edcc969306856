/*
 * Runs when the anchor is resolved: after a short delay it unlocks TokenAnchor from this object's
 * position and marks the anchor found on level4. It then deactivates itself with a save and ends
 * the action.
 */
using System.Collections;
using UnityEngine;

public class Ancre_4 : InteractiveObject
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

        yield return UnlockTokenFromScene("TokenAnchor", "", transform);
        level4.SetOkFoundAnchor();

        DeactivateAndSave();

        EndAction();
    }
}
