/*
 * On resolve, plays the "LockedChest1" sound and waits 0.55 s, then unlocks "TokenSuitcase" from
 * this transform and deactivates, saves and ends the action. The suitcase is opened later by
 * Peter_4, through the level.
 */
using UnityEngine;
using System.Collections;

public class Suitcase_4 : InteractiveObject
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
        yield return new WaitForSeconds(0.01f);

        PlaySound("LockedChest1");
        yield return new WaitForSeconds(0.55f);

        yield return UnlockTokenFromScene("TokenSuitcase","", transform);

        DeactivateAndSave();
        EndAction();
    }
}
