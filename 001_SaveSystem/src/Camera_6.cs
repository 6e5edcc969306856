/*
 * Resolves the camera object in Peter's scene. After a short delay it shows a focus view the
 * player can quit and waits for that. It then unlocks TokenCamera from this object's transform,
 * deactivates and saves the object, and ends the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Camera_6 : InteractiveObject
{
    PeterSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        ShowFocusAllowQuit("Camera");
        yield return WaitForQuitFocus();

        yield return new WaitForSeconds(0.25f);

        yield return UnlockTokenFromScene("TokenCamera", "", transform);

        DeactivateAndSave();

        EndAction();
    }
}
