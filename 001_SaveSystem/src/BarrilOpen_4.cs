/*
 * Opens a barrel when resolved. Init caches the sibling "Cap" transform and a fixed local target
 * position. ResolveCoroutine plays the opening sound and tweens the lid to that position over 0.95
 * s with DOTween, then deactivates and saves the object and ends the action.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BarrilOpen_4 : InteractiveObject
{
    TainaSceneLevel2 parentSceneType;
    Transform lid;
    Vector3 openPos;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel2;
        lid = transform.parent.Find("Cap");
        openPos = new Vector3(-0.175f, 1f, 0.163f);
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        PlaySound("BarrilOpen");
        lid.DOLocalMove(openPos, 0.95f).SetEase(Ease.InOutQuad);

        // This waits for the same 0.95 s the tween lasts, so the lid has finished moving before
        // the object is deactivated and saved.
        yield return new WaitForSeconds(0.95f);
        DeactivateAndSave();

        EndAction();
    }
}
