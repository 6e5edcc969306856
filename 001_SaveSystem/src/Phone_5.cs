/*
 * Shows a phone focus view that the player can quit and waits for it to close. After a 0.25 s
 * pause it grants TokenPhone from the scene, then deactivates and saves the object and ends the
 * action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Phone_5 : InteractiveObject
{
    TainaSceneLevel1 parentSceneType;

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

        ShowFocusAllowQuit("PhoneBase");
        yield return WaitForQuitFocus();

        yield return new WaitForSeconds(0.25f);

        yield return UnlockTokenFromScene("TokenPhone", "", transform);

        DeactivateAndSave();
        EndAction();
    }
}
