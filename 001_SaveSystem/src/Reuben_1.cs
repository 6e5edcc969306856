/*
 * Handles tokens used on Reuben, whose replies move level 1 forward. The logbook reply sets
 * levelState to OFFICER_TREASON and completes the OfficerTreason objective, which switches the
 * other characters' lifeboat, firepower and logbook replies. The survivors reply calls
 * SetOkSurvivorsOnReuben and writes the game state to disk. Treachery may put him on the pistol
 * list with a Gun2 sound, and a true CheckPath ends any case before EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class Reuben_1 : InteractiveCharacter {
    WoodruffSceneLevel1 parentSceneType;


    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        parentSceneType = parentScene as WoodruffSceneLevel1;
    }

    /// <summary>
    /// Résolution de l'interaction.
    /// </summary>
    public override IEnumerator ResolveTokenCoroutine(string token) {
        yield return new WaitForSeconds(0.01f);

        switch(token) {
            case "TokenTreachery":
                if(CheckPath(token)) yield break;

                // Only steps 0 to 2 play before the pistol check; step 3 onward is kept for after
                // the pistol step.
                ShowDialogFromTo(token, 0, 2);
                yield return WaitForStep();

                // If his name is already listed, the dialog stops at step 2 and the steps from 3
                // on are skipped.
                if(!level1.listPistolSailors.Contains(name)) {
                    HideDialog();
                    HideMindMode();
                    yield return new WaitForSeconds(0.4f);

                    level1.SetSailorOnPistol(name);
                    R.get.audio.Play("Gun2");
                    yield return new WaitForSeconds(1f);

                    ShowDialogFrom(token, 3);
                    yield return WaitForStep();
                }

                break;

            case "TokenLogbook":
                if(CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                // State and objective change only after the logbook dialog has finished, and not
                // at all when CheckPath returned true.
                level1.SetState(Level1.OFFICER_TREASON);
                CompleteObjective("OfficerTreason");
                break;

            case "TokenSurvivors":
                if(CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                level1.SetOkSurvivorsOnReuben();
                // The save follows straight after SetOkSurvivorsOnReuben, so the written game
                // state includes that change.
                R.get.save.SaveGameStateToHardDrive("");
                break;


            case "TokenLifeboat":
                if(level1.levelState >= Level1.OFFICER_TREASON) {
                    if(CheckPath(token + "_Gore")) yield break;

                    ShowDialogFrom(token + "_Gore", 0);
                    yield return WaitForStep();
                }
                else {
                    if(CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }

                break;

            case "TokenFirepower":
                if(level1.levelState >= Level1.OFFICER_TREASON) {
                    if(CheckPath(token + "_Gore")) yield break;

                    ShowDialogFrom(token + "_Gore", 0);
                    yield return WaitForStep();
                }
                else {
                    if(CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }

                break;

            default:
                if(CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }
}
