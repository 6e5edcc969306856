/*
 * On use, waits for UnlockTokenFromScene to grant TokenInukshukW from this object's transform,
 * then deactivates the object and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InukshukWoodruff_3 : InteractiveObject {
    private WoodruffSceneLevel3 parentSceneType;

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        parentSceneType = parentScene as WoodruffSceneLevel3;
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {
        yield return new WaitForSeconds(0.01f);
        yield return UnlockTokenFromScene("TokenInukshukW", "",transform);
        // This runs only after the unlock coroutine has finished, so the save comes after the
        // token is granted.
        DeactivateAndSave();
        EndAction();
    }
}
