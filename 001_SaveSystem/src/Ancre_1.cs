/*
 * Interactive object that, when resolved, waits 0.01 s, plays its dialog from step 0, waits for
 * that dialog step to finish, then ends the action.
 */
using System.Collections;
using UnityEngine;

public class Ancre_1 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel1;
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
