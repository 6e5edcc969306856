/*
 * Opens or closes the door by rotating its parent with a DOTween tween, between the rotation
 * captured in Init and a fixed open rotation. Each resolve goes the other way from the last one.
 * It plays the matching sound and waits for the tween, then flips isOpen and calls EndAction.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Door1_5 : InteractiveObject
{
    /* VARIABLES */
    
    Quaternion openRot, closedRot;
    bool isOpen;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        closedRot = transform.parent.localRotation;
        openRot = Quaternion.Euler(new Vector3(-56.8f, -90, -90f));
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {        
        yield return new WaitForSeconds(0.01f);

        if (isOpen)
        {
            transform.parent.DOLocalRotateQuaternion(closedRot, 0.35f).SetEase(Ease.InQuad);
            // The close sound plays at 0.25 s, before the 0.35 s tween ends. With the 0.1 s wait
            // below, EndAction follows the tween.
            yield return new WaitForSeconds(0.25f);

            PlaySound("CloseDoor");
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            PlaySound("OpenDoor");
            transform.parent.DOLocalRotateQuaternion(openRot, 0.95f).SetEase(Ease.OutCubic);
            yield return new WaitForSeconds(0.95f);
        }



        isOpen = !isOpen;

        EndAction();
    }
}
