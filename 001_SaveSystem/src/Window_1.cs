/*
 * Animates one of several windows chosen by idWindow. Windows 1 and 4 swing open once with a
 * sound, then deactivate with a save and call the scene's CheckPersoNotifs; window 1 also sets
 * levelState to OPENED_WINDOW. Any other id shakes twice between a fixed pose and the rotation
 * recorded in Init. OpenInstant sets the open pose with no animation.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;


public class Window_1 : InteractiveObject {

    public int idWindow;

    WoodruffSceneLevel1 parentSceneType;


    Quaternion baseRotation;
    Quaternion openRotation;


    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        // The base rotation is read from the parent at Init, so the shake returns to whatever pose
        // the parent had then.
        baseRotation = transform.parent.localRotation;
        openRotation = Quaternion.Euler(new Vector3(125f, -62.9f, 0f));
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

        if(idWindow == 4 || idWindow == 1) {
            // Once seen, another use of window 1 or 4 does nothing but end the action.
            if(!seen) {
                // Window 1 plays WindowOpen2 and window 4 plays WindowOpen1.
                PlaySound("WindowOpen" + (idWindow == 1 ? 2 : 1).ToString());
                openRotation = Quaternion.Euler(new Vector3(130f, -62.9f, 0f));
                transform.parent.DOLocalRotateQuaternion(openRotation, 0.8f).SetEase(Ease.OutCubic);
                yield return new WaitForSeconds(0.8f);

                if(idWindow == 1) level1.SetState(Level1.OPENED_WINDOW);

                DeactivateAndSave();
                parentScene.CheckPersoNotifs();
            }
        }
        else {
            // Integer Random.Range excludes 5, giving WindowBump1 to WindowBump4; the two shake
            // cycles take 0.66 s.
            PlaySound("WindowBump" + Random.Range(1, 5).ToString());
            openRotation = Quaternion.Euler(new Vector3(4.15f, -62.9f, -180f));
            transform.parent.DOLocalRotateQuaternion(openRotation, 0.12f).SetEase(Ease.InQuad);
            yield return new WaitForSeconds(0.12f);
            transform.parent.DOLocalRotateQuaternion(baseRotation, 0.21f).SetEase(Ease.OutQuad);
            yield return new WaitForSeconds(0.21f);

            transform.parent.DOLocalRotateQuaternion(openRotation, 0.12f).SetEase(Ease.InQuad);
            yield return new WaitForSeconds(0.12f);
            transform.parent.DOLocalRotateQuaternion(baseRotation, 0.21f).SetEase(Ease.OutQuad);
            yield return new WaitForSeconds(0.21f);
        }

        EndAction();
    }

    /// <summary>
    /// Snaps the parent to the open pose and saves, without sound, the OPENED_WINDOW state or
    /// CheckPersoNotifs.
    /// </summary>
    public void OpenInstant() {
        openRotation = Quaternion.Euler(new Vector3(130f, -62.9f, 0f));
        transform.parent.localRotation = openRotation;

        DeactivateAndSave();
    }
}
