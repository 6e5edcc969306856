/*
 * Shows the "Materiel" focus view and waits until the player quits it. After a 0.25 s pause it
 * unlocks the materiel token at the object's transform. It then calls DeactivateAndSave and ends
 * the action.
 */
using System.Collections;
using UnityEngine;

public class Materiel_6 : InteractiveObject
{
    private WoodruffSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        
        ShowFocusAllowQuit("Materiel");
        yield return WaitForQuitFocus();
        
        yield return new WaitForSeconds(0.25f);
        
        yield return UnlockTokenFromScene("TokenMateriel", "", transform);
        
        DeactivateAndSave();
        EndAction();
    }
}
