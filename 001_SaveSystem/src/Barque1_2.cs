/*
 * After a 0.01-second wait, plays this object's dialog from index 0, waits for it to finish and
 * ends the action. Init keeps the parent scene cast to TainaSceneLevel2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Barque1_2 : InteractiveObject
{
    TainaSceneLevel2 parentSceneType;
    

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel2;
    }
    
    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        ShowDialogFrom(0);
        yield return WaitForStep();

        EndAction();
    }
}
