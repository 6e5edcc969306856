/*
 * When used, shows the "Meat" focus view and waits until the player quits it. It then unlocks
 * TokenMeat from the scene at this object's transform, and deactivates and saves the object before
 * ending the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Meat_2 : InteractiveObject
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

        ShowFocusAllowQuit("Meat");
        yield return WaitForQuitFocus();
        yield return UnlockTokenFromScene("TokenMeat", "", transform);
        DeactivateAndSave();
        EndAction();
    }
}
