/*
 * At Init, sets the first child's Animator to the "Lying" state. On use, it grants TokenCurse from
 * this transform, then deactivates the object and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SulukSick_3 : InteractiveObject {

    Animator animator;
    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        animator = transform.GetChild(0).GetComponent<Animator>();
        // The first child must carry an Animator with a "Lying" state, or this call finds no
        // target.
        animator.Play("Lying");
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {
        yield return new WaitForSeconds(0.01f);
        yield return UnlockTokenFromScene("TokenCurse", "", transform);
        DeactivateAndSave();
        EndAction();
    }
}
