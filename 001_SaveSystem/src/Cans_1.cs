/*
 * Shows the cans close-up in a focus view the player can leave and waits for it to close. It then
 * unlocks TokenCans at the object's position and deactivates the object with a save.
 */
using System.Collections;
using UnityEngine;

public class Cans_1 : InteractiveObject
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
        ShowFocusAllowQuit("Cans");
        yield return WaitForQuitFocus();
        yield return new WaitForSeconds(0.25f);
        yield return UnlockTokenFromScene("TokenCans", "", transform);
        DeactivateAndSave();
        EndAction();
    }
}
