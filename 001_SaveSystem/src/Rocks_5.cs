using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the meteorite close-up, then gives the rocks token once.
/// </summary>
public class Rocks_5 : InteractiveObject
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
        ShowFocusAllowQuit("Meteorite");
        yield return WaitForQuitFocus();
        yield return new WaitForSeconds(0.25f);
        // Mike's rocks dialogue depends on this token, so this object leads to his shard.
        yield return UnlockTokenFromScene("TokenRocks", "", transform);
        DeactivateAndSave();
        EndAction();
    }

}
