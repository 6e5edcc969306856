/*
 * When resolved, this object unlocks TokenRudder from the scene, sets level 4's found-rudder flag,
 * then deactivates itself with a save and ends the action.
 */
using System.Collections;

public class Rudder_4 : InteractiveObject
{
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
        yield return new UnityEngine.WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenRudder", "", transform);

        level4.SetOkFoundRudder();
        DeactivateAndSave();
        EndAction();
    }
}
