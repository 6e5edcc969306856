/*
 * Plays this object's dialog from step 0 after a 0.01 s delay, then ends the action once the
 * dialog step is done; Resolve only defers to the base class.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;


public class Glace_1 : InteractiveObject {
    WoodruffSceneLevel1 parentSceneType;


    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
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
