/*
 * Shows the Lamp focus view and waits for the player to quit it. It then grants shard 1 of 3
 * toward TokenEquipment if level3 has not recorded it, and deactivates and saves the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lamp_3 : InteractiveObject {
    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override void Resolve() {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine() {
        yield return new WaitForSeconds(0.01f);

        ShowFocusAllowQuit("Lamp");
        yield return WaitForQuitFocus();

        if (!level3.okShardLamp) {
            yield return UnlockTokenShardFromScene("TokenEquipment", "", 1, 3, transform.position);
            level3.SetOkShardLamp();
        }
        // Only the last of the three equipment objects inspected sees every flag set and unlocks
        // the full token.
        if (level3.okShardCans && level3.okShardLamp && level3.okShardBinoculars) {
            yield return new WaitForSeconds(0.3f);
            UnlockToken("TokenEquipment");
            yield return new WaitForSeconds(0.8f);
        }
        DeactivateAndSave();
        EndAction();
    }
}
