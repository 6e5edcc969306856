/*
 * When resolved, this object shows a Camera focus view the player can quit, waits for it to close,
 * unlocks TokenCamera, then has the Peter scene deactivate every camera before it deactivates and
 * saves itself.
 */
using System.Collections;
using UnityEngine;

public class Camera_5 : InteractiveObject
{
    PeterSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as PeterSceneLevel5;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new UnityEngine.WaitForSeconds(0.01f);

        ShowFocusAllowQuit("Camera");
        yield return WaitForQuitFocus();

        yield return new WaitForSeconds(0.25f);

        yield return UnlockTokenFromScene("TokenCamera", "", transform);

        // This uses the cast made in Init, which is null if the parent scene is not a
        // PeterSceneLevel5.
        parentSceneType.DeactivateAllCameras();

        DeactivateAndSave();
        EndAction();
    }
}
