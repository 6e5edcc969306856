/*
 * Interactive object that opens the Carnet focus, which the player may quit, and waits until it is
 * quit. After a 0.45 s pause it unlocks TokenLogbook from the scene at this transform and ends the
 * action.
 */
using System.Collections;
using UnityEngine;

public class Carnet_1 : InteractiveObject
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
        yield return new WaitForSeconds(0.35f);
        ShowFocusAllowQuit("Carnet");
        yield return WaitForQuitFocus();
        yield return new WaitForSeconds(0.45f);
        yield return UnlockTokenFromScene("TokenLogbook", "", transform);
        EndAction();
    }
}
