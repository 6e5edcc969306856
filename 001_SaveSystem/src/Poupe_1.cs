/*
 * Plays this object's dialog from step 0 after a 0.01 s delay and ends the action when that step
 * completes.
 */
using System.Collections;
using UnityEngine;

public class Poupe_1 : InteractiveObject {
    WoodruffSceneLevel1 parentSceneType;


    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        // The as cast gives null if the parent scene is not a WoodruffSceneLevel1.
        parentSceneType = parentScene as WoodruffSceneLevel1;
    }

    /// <summary>
    /// Résolution de l'interaction.
    /// </summary>
    public override void Resolve() {
        base.Resolve();
    }

    /// <summary>
    /// Résolution de l'interaction.
    /// </summary>
    public override IEnumerator ResolveCoroutine() {
        yield return new WaitForSeconds(0.01f);

        ShowDialogFrom(0);
        yield return WaitForStep();

        EndAction();
    }
}
