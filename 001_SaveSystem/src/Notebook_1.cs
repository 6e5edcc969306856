/*
 * Opens the backpack cap, unlocks TokenReport, closes the cap again and deactivates the object
 * with a save. The tutorial moves from TOKEN_OK at the start to CHARACTER_ON at the end.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Notebook_1 : InteractiveObject
{
    Transform cap;
    Quaternion baseRot;
    TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        cap = transform.Find("Backpack/Cap");
        // The closed rotation is stored so the cap can be tweened back to it at the end.
        baseRot = cap.localRotation;
        parentSceneType = parentScene as TainaSceneLevel1;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        R.get.ui.tuto.SetState(Tuto.TOKEN_OK);

        PlaySound("OpenBag");
        cap.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(-55f, 90f, -90f)), 0.7f).SetEase(Ease.InOutQuad);
        // The 0.85 s wait outlasts the 0.7 s opening tween, and the 0.6 s wait below outlasts the
        // 0.5 s closing one.
        yield return new WaitForSeconds(0.85f);

        yield return UnlockTokenFromScene("TokenReport","",transform);

        yield return new WaitForSeconds(0.15f);
        
        cap.DOLocalRotateQuaternion(baseRot, 0.5f).SetEase(Ease.InQuad);
        yield return new WaitForSeconds(0.6f);
        DeactivateAndSave();
        yield return new WaitForSeconds(0.5f);
        R.get.ui.tuto.SetState(Tuto.CHARACTER_ON);
        EndAction();
    }
}
