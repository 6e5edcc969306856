/*
 * Grants TokenBrokenCircle, the token PeterEnd_6 uses to record Peter's ending. It then
 * deactivates and saves the symbol and ends the action.
 */
using System.Collections;
using UnityEngine;

public class Symbol_6 : InteractiveObject
{
    /* VARIABLES */

    AnirniqSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as AnirniqSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {        
        yield return new WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenBrokenCircle", "", transform);

        DeactivateAndSave();
        EndAction();
    }
}
