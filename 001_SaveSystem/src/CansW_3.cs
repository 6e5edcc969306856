/*
 * Shows the Cans focus view and waits for the player to quit it. It then grants shard 0 of 3
 * toward TokenEquipment if level3 has not recorded it, and deactivates and saves the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CansW_3 : InteractiveObject {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {

        yield return new WaitForSeconds(0.01f);

        ShowFocusAllowQuit("Cans");
        yield return WaitForQuitFocus();

        if (!level3.okShardCans) {
            yield return UnlockTokenShardFromScene("TokenEquipment", "", 0, 3, transform.position);
            level3.SetOkShardCans();
        }
        // All three shard flags are true only for the last of the cans, lamp and binoculars to be
        // inspected, so that one unlocks the token.
        if (level3.okShardCans && level3.okShardLamp && level3.okShardBinoculars) {
            yield return new WaitForSeconds(0.3f);
            UnlockToken("TokenEquipment");
            yield return new WaitForSeconds(0.8f);
        }
        DeactivateAndSave();
        EndAction();
    }
}
