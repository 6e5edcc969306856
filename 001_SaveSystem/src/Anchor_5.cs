/*
 * When resolved, this object waits briefly, unlocks the TokenAnchor token from the scene, then
 * deactivates itself with a save and ends the action.
 */
using System.Collections;
using UnityEngine;

public class Anchor_5 : InteractiveObject
{
    PeterSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as PeterSceneLevel5;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new UnityEngine.WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenAnchor", "", transform);

        DeactivateAndSave();
        EndAction();
    }
}
