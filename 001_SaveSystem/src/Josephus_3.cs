/*
 * Plays token dialogue for Josephus_3 after a 0.01 s wait. For TokenEquipment, the level3
 * okEquipmentLeftBehind flag picks the "_OkReuben" dialogue instead of the plain one. A true
 * CheckPath ends the coroutine without EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class Josephus_3 : InteractiveCharacter {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token) {

        yield return new WaitForSeconds(0.01f);

        switch (token) {

            // cas dialogue différent des autres
            case ("TokenEquipment"):
                // Atuat_3 and Woodruff_3 use "_Reuben" for the same case, so this key is specific
                // to Josephus_3.
                if (level3.okEquipmentLeftBehind) {
                    if (CheckPath(token + "_OkReuben")) yield break;
                    ShowDialogFrom(token + "_OkReuben");
                    yield return WaitForStep();
                }else {
                    if (CheckPath(token)) yield break;
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                break;

            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }
        EndActionToken();
    }
}
