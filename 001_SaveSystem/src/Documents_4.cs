/*
 * On resolve, waits 0.01 s, unlocks "TokenMission" from this object's transform and waits for that
 * unlock to complete, then deactivates and saves the object before ending the action.
 */
using UnityEngine;
using System.Collections;

public class Documents_4 : InteractiveObject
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

        yield return UnlockTokenFromScene("TokenMission","", transform);

        DeactivateAndSave();
        EndAction();
    }
}
