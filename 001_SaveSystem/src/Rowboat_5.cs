/*
 * Grants TokenCommunity from the scene. It then deactivates both the Rowboat1 and Rowboat2
 * interactions in level 5's Taina scene, so resolving either one turns off both. Finally it
 * deactivates, saves and ends its own action.
 */
using System.Collections;
using UnityEngine;

public class Rowboat_5 : InteractiveObject
{
    /* VARIABLES */

    TainaSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as TainaSceneLevel5;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {        
        yield return new WaitForSeconds(0.01f);


        yield return UnlockTokenFromScene("TokenCommunity", "", transform);

        level5.sceneTaina.dicoInteractions["Rowboat1"].Deactivate();
        level5.sceneTaina.dicoInteractions["Rowboat2"].Deactivate();

        DeactivateAndSave();
        EndAction();
    }
}
