/*
 * Unlocks TokenSkull when the crane is resolved, raises the level state to CLICK_SKULLS and
 * deactivates the object with a save.
 */
using System.Collections;
using UnityEngine;

public class Crane_1 : InteractiveObject
{
    TainaSceneLevel1 parentSceneType;

    bool okTeeth;
    bool okHole;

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

        yield return UnlockTokenFromScene("TokenSkull","",transform);

        // SetState ignores this if the level is already past CLICK_SKULLS.
        level1.SetState(Level1.CLICK_SKULLS);

        DeactivateAndSave();

        EndAction();
    }
}
