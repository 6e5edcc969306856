/*
 * Resolves a level 2 crate according to level progress. Once the level state reaches BOX_OPENED,
 * it shows the "Artefacts" focus, waits for the player to quit it, and unlocks TokenArtefacts.
 * Otherwise, if TokenBox is not yet unlocked, it unlocks that token instead. Both branches
 * deactivate and save the object before EndAction. OpenBox animates the two lid flaps open, and
 * OpenBoxFromSave applies the same final angles at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Shapes;
using DG.Tweening;

public class Caisse_2 : InteractiveObject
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

        bord1 = transform.Find("bord1");
        bord2 = transform.Find("bord2");
        angleOpenBord1 = new Vector3(0f, 121.4f, 0f);
        angleOpenBord2 = new Vector3(0f, -120.35f, 180f);
    }

    public override void Resolve()
    {
        //overrides
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        // When the state is below BOX_OPENED and TokenBox is already unlocked, neither branch
        // runs, so only EndAction is called and the object stays active.
        if (level2.levelState >= Level2.BOX_OPENED)
        {
            ShowFocusAllowQuit("Artefacts");
            yield return WaitForQuitFocus();

            yield return new WaitForSeconds(0.35f);
            yield return UnlockTokenFromScene("TokenArtefacts", "", transform);
            Debug.Log("UNLOCKED TokenArtefacts");

            DeactivateAndSave();
        }
        else if (!R.get.tokenManager.IsTokenUnlocked("TokenBox"))
        {
            yield return UnlockTokenFromScene("TokenBox", "", transform);
            Debug.Log("UNLOCKED TokenBox");

            DeactivateAndSave();
        }


        EndAction();
    }

    public void OpenBox()
    {
        bord1.DOLocalRotateQuaternion(Quaternion.Euler(angleOpenBord1), 0.65f).SetEase(Ease.OutQuad).SetDelay(0.75f);
        // The second flap starts 0.15 s after the first, and both tweens take 0.65 s.
        bord2.DOLocalRotateQuaternion(Quaternion.Euler(angleOpenBord2), 0.65f).SetEase(Ease.OutQuad).SetDelay(0.9f);
    }

    /// <summary>
    /// Applies OpenBox's end rotations immediately, with no tween or delay.
    /// </summary>
    public void OpenBoxFromSave()
    {
        bord1.localRotation = Quaternion.Euler(angleOpenBord1);
        bord2.localRotation = Quaternion.Euler(angleOpenBord2);
    }
}
