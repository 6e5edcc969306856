/*
 * Handles tokens used on Henry, and each case ends in EndActionToken unless CheckPath returns true
 * first. Treachery plays step 0, then, if his name is not yet in level1.listPistolSailors, hides
 * the dialog and puts him on the pistol with a Gun1 sound. It then continues from step 1. Lifeboat
 * and firepower switch to a _Gore dialog key once levelState reaches OFFICER_TREASON, and the
 * logbook switches to TokenLogbook_Woodruff.
 */
using System.Collections;
using UnityEngine;

public class Henry_1 : InteractiveCharacter {
    WoodruffSceneLevel1 parentSceneType;


    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);

        parentSceneType = parentScene as WoodruffSceneLevel1;

        EmptyHands();
    }

    /// <summary>
    /// Résolution de l'interaction.
    /// </summary>
    public override IEnumerator ResolveTokenCoroutine(string token) {
        yield return new WaitForSeconds(0.01f);

        switch(token) {
            case "TokenTreachery":
                if(CheckPath(token)) yield break;

                ShowDialog(token, 0);
                yield return WaitForStep();

                if(!level1.listPistolSailors.Contains(name)) {
                    HideDialog();
                    HideMindMode();
                    // The 0.4 s pause lets the dialog and mind mode close before the pistol change
                    // and its sound.
                    yield return new WaitForSeconds(0.4f);

                    level1.SetSailorOnPistol(name);
                    R.get.audio.Play("Gun1");
                    yield return new WaitForSeconds(1f);

                    ShowDialogFrom(token, 1);
                    yield return WaitForStep();
                }

                break;

            case "TokenLifeboat":
                // Example: TokenLifeboat at or past OFFICER_TREASON becomes the key
                // TokenLifeboat_Gore, used for both CheckPath and the dialog.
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

            case "TokenLogbook":
                // Past OFFICER_TREASON, this combined test is the only CheckPath for the Woodruff
                // variant; the else branch relies on it.
                if(level1.levelState >= Level1.OFFICER_TREASON && CheckPath("TokenLogbook_Woodruff")) yield break;

                if(level1.levelState < Level1.OFFICER_TREASON) {
                    if(CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                else {
                    ShowDialogFrom("TokenLogbook_Woodruff", 0);
                    yield return WaitForStep();
                }

                break;

            default:
                // Any other token uses its own name as the dialog key, starting at step 0.
                if(CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }
}
