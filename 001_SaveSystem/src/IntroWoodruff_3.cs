/*
 * After a 0.75 s delay, plays the default dialogue and then records in level3 that the Woodruff
 * intro was seen, before ending the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroWoodruff_3 : InteractiveObject {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {
        yield return new WaitForSeconds(0.75f);
        ShowDialogFrom();
        yield return WaitForStep();
        level3.SetOkIntroWoodruff();
        EndAction();
    }
}
