/*
 * Handles token dialogue for Woodruff_3. TokenEquipment switches to a "_Reuben" dialogue once
 * equipment has been left behind. TokenPoisoning completes WriteMessage and moves the level
 * message to the unknown-disease state. TokenLead plays the resolution: the reborn sequence, an
 * achievement, locking TokenCurse and TokenEquipment, the Suluk-saved message, and closing
 * Woodruff with shouldExit set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class Woodruff_3 : InteractiveCharacter {

    public override void Init(Scene _currentScene) {
        // This is assigned before base.Init, so the base initialisation already sees the value.
        isOurson = true;
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token) {

        yield return new WaitForSeconds(0.01f);

        switch (token) {

            // cas dialogue différent des autres
            case ("TokenEquipment"):
                if (level3.okEquipmentLeftBehind) {
                    if (CheckPath(token + "_Reuben")) yield break;
                    ShowDialogFrom(token + "_Reuben");
                    yield return WaitForStep();
                }else {
                    if (CheckPath(token)) yield break;
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                break;

            case ("TokenLead"):
                if (CheckPath(token)) yield break;

                // Entries 0 to 9 play before the 3 s reborn sequence; the dialogue then resumes at
                // entry 10.
                ShowDialogFromTo(token, 0, 9);
                yield return WaitForStep();
                HideDialog();
                yield return new WaitForSeconds(0.3f);
                level3.sceneWoodruff.SetSulukReborn();
                yield return new WaitForSeconds(3f);
                ShowDialogFrom(token, 10);
                yield return WaitForStep();
                R.get.UnlockAchievement("INUA_ACH_6");

                // Setting this makes later TokenInukshukW uses on Atuat_3 pick the "_OkLead"
                // dialogue.
                level3.SetOkLeadOnWoodruff();
                // lock tok CurseRevelation également
                LockToken("TokenCurse");
                LockToken("TokenEquipment");

                // fermeture du dialogue + interactyIcon + changement d'espace
                HideDialog();
                HideMindMode();
                CompleteObjective("SulukDisease");
                level3.ChangeMessage(Level3.MESSAGE_SULUK_SAVED_V3);

                yield return new WaitForSeconds(0.8f);

                // The 0.8 s wait after closing mind mode puts a short pause before Woodruff
                // closes.
                level3.CloseWoodruff();
                shouldExit = true;
                break;

            case ("TokenPoisoning"):
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                HideMindMode();
                CompleteObjective("WriteMessage");
                level3.ChangeMessage(Level3.MESSAGE_UNKNOWN_DISEASE_V2);
                R.get.ui.buttonScene.SetNotif(true, true);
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
