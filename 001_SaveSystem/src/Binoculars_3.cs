/*
 * Gives a two-step interaction. The first use swings the parent's "chestTop" child open over 0.5 s
 * and plays a sound. A later use shows the Binoculars focus view and, once the player quits it,
 * grants shard 2 of 3 toward TokenEquipment if level3 has not recorded it yet. The full token
 * unlocks when the cans, lamp and binoculars shard flags are all set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Binoculars_3 : InteractiveObject {
    private WoodruffSceneLevel3 parentSceneType;

    Transform lid;
    /// <summary>
    /// Held on this instance only; it routes the first use to the opening animation and every later
    /// use to the inspection.
    /// </summary>
    bool okOpened;
    Quaternion openRotation;
    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        parentSceneType = parentScene as WoodruffSceneLevel3;

        lid = transform.parent.Find("chestTop");
        openRotation = Quaternion.Euler(new Vector3(-39.411f, 28.378f, -90));
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {
        yield return new WaitForSeconds(0.01f);

        // cas où le coffre n'a pas encore été ouvert
        if (!okOpened) {
            okOpened = true;
            lid.DOLocalRotateQuaternion(openRotation, 0.5f).SetEase(Ease.OutCubic);
            PlaySound("Chest");
            // Waiting 0.4 s lets most of the 0.5 s lid tween play before EndAction; the object
            // stays active so it can be used again.
            yield return new WaitForSeconds(0.4f);

        // ouvert 
        }else {

            yield return new WaitForSeconds(0.01f);

            ShowFocusAllowQuit("Binoculars");
            yield return WaitForQuitFocus();

            if (!level3.okShardBinoculars) {
                yield return UnlockTokenShardFromScene("TokenEquipment", "", 2,3,transform.position);
                level3.SetOkShardBinoculars();
            }
            // Only the last of the three equipment objects to be inspected finds all three flags
            // true here.
            if(level3.okShardCans && level3.okShardLamp && level3.okShardBinoculars) {
                yield return new WaitForSeconds(0.3f);
                UnlockToken("TokenEquipment");
                yield return new WaitForSeconds(0.8f);
            }

            // Reached only on the inspecting use, so opening alone never deactivates the object.
            DeactivateAndSave();
        }
        EndAction();
    }
}
