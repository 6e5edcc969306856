/*
 * Opens a cardboard box when resolved. It plays the "Cardboard" sound, tweens two flaps open over
 * 0.65 s with the second starting 0.15 s later, then deactivates and saves before ending the
 * action. Init looks the flaps up on transform.parent, so this component must sit on a sibling of
 * "bord1" and "bord2".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Shapes;
using DG.Tweening;

public class Cardboard_2 : InteractiveObject
{
    private TainaSceneLevel2 parentSceneType;

    private Transform bord1;
    private Transform bord2;
    private Vector3 angleOpenBord1;
    private Vector3 angleOpenBord2;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = (TainaSceneLevel2)parentScene;

        bord1 = transform.parent.Find("bord1");
        bord2 = transform.parent.Find("bord2");
        angleOpenBord1 = new Vector3(34.97f, -1.35f, -2.32f);
        angleOpenBord2 = new Vector3(-24.99f, 0f, 0f);
    }

    public override void Resolve()
    {
        //overrides
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        PlaySound("Cardboard");

        bord1.DOLocalRotateQuaternion(Quaternion.Euler(angleOpenBord1), 0.65f).SetEase(Ease.OutQuad);
        bord2.DOLocalRotateQuaternion(Quaternion.Euler(angleOpenBord2), 0.65f).SetEase(Ease.OutQuad).SetDelay(0.15f);

        // Waits only for the first tween's length, so the second flap still has 0.15 s of its
        // tween left when DeactivateAndSave runs.
        yield return new WaitForSeconds(0.65f);

        DeactivateAndSave();

        EndAction();
    }
}
