/*
 * Waits 0.75 s, plays the intro dialog from step 0, and marks the intro as done on level1 only
 * after that dialog step completes, then ends the action.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class IntroWoodruff_1 : InteractiveObject {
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

        yield return new WaitForSeconds(0.75f);

        ShowDialogFrom(0);
        yield return WaitForStep();

        level1.SetOkIntroWoodruff();

        EndAction();
    }
}
