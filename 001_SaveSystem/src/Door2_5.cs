/*
 * Swings the door's parent between the rotation it had at Init and a fixed open rotation, using
 * DOTween. Each resolve alternates direction. The open case plays its sound first; the close case
 * plays its sound partway through. Both wait for the tween before flipping isOpen and ending the
 * action.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Door2_5 : InteractiveObject
{
    /* VARIABLES */
    
    Quaternion openRot, closedRot;
    bool isOpen;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        closedRot = transform.parent.localRotation;
        openRot = Quaternion.Euler(new Vector3(-62, -90, -90f));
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
            // The 0.25 s and 0.1 s waits add up to the 0.35 s close tween, so the state flips only
            // after the door is shut.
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
