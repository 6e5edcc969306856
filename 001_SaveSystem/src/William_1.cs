/*
 * Handles tokens used on William, whose survivors reply depends on how far level 1 has gone.
 * Before STERN_ACCESS he plays the Plan3 dialog and then raises the level to STERN_ACCESS. After
 * that, his reply depends on level1.okSurvivorsOnReuben. Logbook, lifeboat and firepower switch
 * keys at OFFICER_TREASON, and a true CheckPath ends every case before EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class William_1 : InteractiveCharacter {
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
            case "TokenLogbook":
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

            case "TokenSurvivors":
                // Once this branch sets STERN_ACCESS, later survivors tokens go to the else
                // branch.
                if(level1.levelState < Level1.STERN_ACCESS) {
                    if(CheckPath("TokenSurvivors_Plan3")) yield break;

                    ShowDialogFromTo("TokenSurvivors_Plan3", 0, 2);
                    yield return WaitForStep();

                    // Between steps 2 and 3 the dialog and mind mode are hidden, then the dialog
                    // resumes from step 3 without a pause.
                    HideDialog();
                    HideMindMode();

                    ShowDialogFrom("TokenSurvivors_Plan3", 3);
                    yield return WaitForStep();

                    // Set only after the whole Plan3 dialog; a true CheckPath leaves the state
                    // unchanged.
                    level1.SetState(Level1.STERN_ACCESS);
                }
                else {
                    // Read from level1, on which Reuben_1 calls SetOkSurvivorsOnReuben; when true
                    // the TokenSurvivors_Reuben key is used, otherwise the plain token key.
                    if(level1.okSurvivorsOnReuben) {
                        if(CheckPath("TokenSurvivors_Reuben")) yield break;

                        ShowDialogFrom("TokenSurvivors_Reuben", 0);
                        yield return WaitForStep();
                    }
                    else {
                        if(CheckPath(token)) yield break;

                        ShowDialogFrom(token, 0);
                        yield return WaitForStep();
                    }
                }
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
