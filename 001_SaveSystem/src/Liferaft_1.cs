/*
 * Unlocks the TokenLifeboat token from this object when used, then deactivates the object with a
 * save and ends the action.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Liferaft_1 : InteractiveObject {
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

        // DeactivateAndSave runs only once the unlock coroutine has finished; the empty string and
        // this transform are passed to UnlockTokenFromScene as given.
        yield return UnlockTokenFromScene("TokenLifeboat", "", transform);

        DeactivateAndSave();
        EndAction();
    }
}
