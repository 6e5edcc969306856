/*
 * After a 0.01 s wait, unlocks the cannon token from this scene at the object's transform. It then
 * calls DeactivateAndSave and ends the action.
 */
using System.Collections;
using UnityEngine;

public class Cannon_6 : InteractiveObject
{
    private WoodruffSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        
        yield return UnlockTokenFromScene("TokenCannon", "", transform);

        DeactivateAndSave();
        EndAction();
    }
}
