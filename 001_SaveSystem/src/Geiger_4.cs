/*
 * Follows the same resolve flow as the mission documents but for "TokenGeiger": a 0.01 s delay, a
 * token unlock from this transform, then deactivate, save and end.
 */
using UnityEngine;
using System.Collections;

public class Geiger_4 : InteractiveObject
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

        yield return UnlockTokenFromScene("TokenGeiger","",transform);

        DeactivateAndSave();
        EndAction();
    }
}
