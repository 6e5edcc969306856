/*
 * Opens the backpack cap with a tween and shows a wallet focus view that the player can quit. It
 * then grants TokenWallet and tweens the cap back to the rotation stored in Init. Finally it
 * deactivates and saves the object before ending the action.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Materiel_5 : InteractiveObject
{
    /* VARIABLES */

    Transform cap;

    Quaternion baseRot;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        // The cap is looked up relative to the parent. If that path is absent, Find returns null
        // and reading localRotation on the next line throws.
        cap = transform.parent.Find("Backpack/Cap");

        baseRot = cap.localRotation;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {        
        yield return new WaitForSeconds(0.01f);

        PlaySound("OpenBag");
        cap.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(-48, 90, -90)), 0.5f).SetEase(Ease.InOutQuad);
        // The 0.85 s wait outlasts the 0.5 s cap tween, so the focus view opens on a fully open
        // bag.
        yield return new WaitForSeconds(0.85f);

        ShowFocusAllowQuit("Wallet");
        yield return WaitForQuitFocus();

        yield return new WaitForSeconds(0.25f);

        yield return UnlockTokenFromScene("TokenWallet", "", transform);

        yield return new WaitForSeconds(0.1f);

        cap.DOLocalRotateQuaternion(baseRot, 0.45f).SetEase(Ease.InQuad);
        yield return new WaitForSeconds(0.6f);

        DeactivateAndSave();
        EndAction();
    }
}
