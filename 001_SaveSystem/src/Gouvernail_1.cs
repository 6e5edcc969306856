/*
 * Animates two sibling wheels when the object is used: both swing to a -14 degree z angle, a wood
 * sound plays, then both ease back to 0 before the action ends.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;


public class Gouvernail_1 : InteractiveObject {
    WoodruffSceneLevel1 parentSceneType;
    Transform wheel1;
    Transform wheel2;


    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        // Wheel1 and Wheel2 are looked up on the parent, so they must be siblings of this object.
        wheel1 = transform.parent.Find("Wheel1");
        wheel2 = transform.parent.Find("Wheel2");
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

        wheel1.DOLocalRotate(new Vector3(0f, 90f, -14f), 0.275f, RotateMode.Fast).SetEase(Ease.InSine);
        wheel2.DOLocalRotate(new Vector3(0f, 90f, -14f), 0.275f, RotateMode.Fast).SetEase(Ease.InSine);
        // Each wait equals its tween time, so EndAction comes only after the wheels are back,
        // about 0.835 s in all.
        yield return new WaitForSeconds(0.275f);

        PlaySound("OldWood2");

        wheel1.DOLocalRotate(new Vector3(0f, 90f, 0f), 0.55f, RotateMode.Fast).SetEase(Ease.InOutQuad);
        wheel2.DOLocalRotate(new Vector3(0f, 90f, 0f), 0.55f, RotateMode.Fast).SetEase(Ease.InOutQuad);
        yield return new WaitForSeconds(0.55f);

        EndAction();
    }
}
