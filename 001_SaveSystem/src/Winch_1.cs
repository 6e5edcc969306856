/*
 * Rocks the parent to -11 degrees on z, plays a wood sound, then eases it back to 0 before ending
 * the action.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;


public class Winch_1 : InteractiveObject {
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

        // The parent transform is rotated, not this object's own; each wait matches its tween,
        // about 0.755 s in all.
        transform.parent.DOLocalRotate(new Vector3(0f, 0f, -11f), 0.255f, RotateMode.Fast).SetEase(Ease.InSine);

        yield return new WaitForSeconds(0.255f);

        PlaySound("OldWood1");
        transform.parent.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.InOutQuad);

        yield return new WaitForSeconds(0.5f);

        EndAction();
    }
}
