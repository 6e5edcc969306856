/*
 * Plays the dialogue an Atuat_3 character gives when a token is used on it, after a 0.01 s wait.
 * For TokenEquipment and TokenInukshukW, a level3 flag decides whether the suffixed dialogue key
 * or the plain one is used. Any other token uses its own name. When CheckPath returns true the
 * coroutine stops right there and EndActionToken is never reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class Atuat_3 : InteractiveCharacter {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token) {

        yield return new WaitForSeconds(0.01f);

        switch (token) {

            // cas dialogue différent des autres
            case ("TokenEquipment"):
                // Once okEquipmentLeftBehind is set the key becomes "TokenEquipment_Reuben", so
                // the later equipment talk replaces the first one.
                if (level3.okEquipmentLeftBehind) {
                    if (CheckPath(token + "_Reuben")) yield break;
                    ShowDialogFrom(token + "_Reuben");
                    yield return WaitForStep();
                } else {
                    if (CheckPath(token)) yield break;
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                break;

            case ("TokenInukshukW"):
                // okLeadOnWoodruff is set by Woodruff_3 when TokenLead resolves, so from then on
                // this token uses the "_OkLead" dialogue.
                if (level3.okLeadOnWoodruff) {
                    if (CheckPath(token + "_OkLead")) yield break;
                    ShowDialogFrom(token + "_OkLead");
                    yield return WaitForStep();
                } else {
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
