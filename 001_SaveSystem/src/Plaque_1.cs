using System.Collections;
using UnityEngine;

public class Plaque_1 : InteractiveObject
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
        // This call is not awaited. The fixed one-second wait stands in for the unlock finishing.
        UnlockTokenFromScene("TokenArchaeology","",transform);
        yield return new WaitForSeconds(1);
        EndAction();
    }
}
