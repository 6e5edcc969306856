/*
 * When used, shows the "Bell" focus view and waits until the player quits it. It then unlocks
 * TokenBell from the scene at this object's transform, and deactivates and saves the object before
 * ending the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloche_2 : InteractiveObject
{
    WoodruffSceneLevel2 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel2;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        ShowFocusAllowQuit("Bell");
        yield return WaitForQuitFocus();
        yield return UnlockTokenFromScene("TokenBell", "", transform);
        DeactivateAndSave();
        EndAction();
    }
}
