/*
 * Opens a focus view the player can quit, waits for them to leave it, then unlocks "TokenGeiger"
 * from this object's transform. Deactivation, saving and EndAction happen only after the unlock
 * coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Geiger_5 : InteractiveObject
{
    private TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel1;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        ShowFocusAllowQuit("Geiger");
        yield return WaitForQuitFocus();
        yield return new WaitForSeconds(0.25f);
        yield return UnlockTokenFromScene("TokenGeiger", "", transform);
        DeactivateAndSave();
        EndAction();
    }

}
