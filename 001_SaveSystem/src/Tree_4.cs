/*
 * When resolved, this object unlocks TokenTree from the scene, sets level 4's found-tree flag,
 * then deactivates itself with a save and ends the action.
 */
using System.Collections;

public class Tree_4 : InteractiveObject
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

        yield return UnlockTokenFromScene("TokenTree", "", transform);

        level4.SetOkFoundTree();
        DeactivateAndSave();
        EndAction();
    }
}
