/*
 * Interactive object that, when resolved, shows dialog step 0 after 0.01 s, waits for it to
 * finish, then ends the action.
 */
using System.Collections;
using UnityEngine;

public class Zodiac_1 : InteractiveObject
{
    TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        ShowDialog(0);
        yield return WaitForStep();
        EndAction();
    }
}
