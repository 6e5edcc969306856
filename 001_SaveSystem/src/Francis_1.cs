/*
 * Runs Francis's reply when a token is used on him: each case plays a dialog keyed by the token
 * and ends with EndActionToken. A true CheckPath result ends the coroutine early, before any
 * dialog and without EndActionToken. Treachery may also put him on the pistol list through level1,
 * and the logbook reply changes once the level has reached OFFICER_TREASON.
 */
using System.Collections;
using UnityEngine;

public class Francis_1 : InteractiveCharacter {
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

                // The pistol step runs only while this character's name is missing from
                // listPistolSailors; once he is listed, a treachery token plays only step 0.
                if(!level1.listPistolSailors.Contains(name)) {
                    HideDialog();
                    HideMindMode();
                    yield return new WaitForSeconds(0.4f);

                    level1.SetSailorOnPistol(name);
                    yield return new WaitForSeconds(1f);

                    // Dialog resumes at step 1 after the 1 s pause, once SetSailorOnPistol has
                    // run.
                    ShowDialogFrom(token, 1);
                    yield return WaitForStep();
                }

                break;

            case "TokenLogbook":
                // From OFFICER_TREASON on, the Woodruff variant is checked here, so the else
                // branch below shows it without checking again.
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
                if(CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }
}
