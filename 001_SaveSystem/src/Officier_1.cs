/*
 * Handles tokens used on the officer; a true CheckPath ends the coroutine before any dialog and
 * without EndActionToken. Treachery plays a long dialog in two waited parts with no pistol step.
 * Lifeboat and firepower use the _Gore key from OFFICER_TREASON on, and other tokens, including
 * the logbook, play their own dialog.
 */
using System.Collections;
using UnityEngine;

public class Officier_1 : InteractiveCharacter {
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

                // Steps 0 to 8 play first and are waited on; the rest follows from step 9 as a
                // second dialog.
                ShowDialogFromTo(token, 0, 8);
                yield return WaitForStep();
                ShowDialogFrom(token, 9);
                yield return WaitForStep();
                break;

            case "TokenLifeboat":
                // levelState is compared by order, so every state at or above OFFICER_TREASON
                // takes the _Gore branch.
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
