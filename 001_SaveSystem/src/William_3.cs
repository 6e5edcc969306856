/*
 * Runs William_3's token dialogue and the examination it leads into. TokenDiagnostic plays entries
 * 0 to 1, leaves mind mode, opens the "Suluk" focus and shows entry 2. If TokenPoisoning is
 * already unlocked, the focus closes right away; otherwise the coroutine waits for the player to
 * quit it. Focus actions go to ResolveFocusCoroutine, where Torso and Head each give one of two
 * TokenPoisoning shards. Once both are done, the full token unlocks, the objective completes and
 * the focus is quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class William_3 : InteractiveCharacter {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    /// <summary>
    /// These flags are set when the torso or head exam starts, which stops that exam from
    /// replaying; both true triggers the final unlock.
    /// </summary>
    bool okHead, okTorso;
    public override IEnumerator ResolveTokenCoroutine(string token) {

        yield return new WaitForSeconds(0.01f);

        switch (token) {

            // cas dialogue différent
            case ("TokenDiagnostic"):
                if (CheckPath(token)) yield break;

                // intro
                ShowDialogFromTo(token, 0, 1);
                yield return WaitForStep();

                HideDialog();
                HideMindMode();

                yield return new WaitForSeconds(0.35f);
                ShowFocus("Suluk");
                ShowDialog(token, 2);
                yield return WaitForStep();
                HideDialog();

                // si token poisoning déjà unlocked
                if (R.get.tokenManager.IsTokenUnlocked("TokenPoisoning")) {
                    // With the token already unlocked there is nothing left to examine, so the
                    // actions are switched off and the focus closed without waiting.
                    R.get.ui.currentFocus.DeactivateActions();
                    HideFocus();
                    yield return new WaitForSeconds(0.35f);
                }else {
                    yield return new WaitForSeconds(0.5f);
                    yield return WaitForQuitFocus();
                    yield return new WaitForSeconds(0.35f);
                }

                // conclusion
                yield return new WaitForSeconds(0.35f);
                ShowDialogFrom(token + "_Conclusion");
                yield return WaitForStep();
                LockToken(token);
                break;
            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }

    public override IEnumerator ResolveFocusCoroutine(string idActionFocus) {

        // This is set only when QuitFocus runs, and in that case EndActionFocus must be skipped;
        // every other path ends through EndActionFocus.
        bool hasQuit = false;

        yield return new WaitForSeconds(0.01f);
        // The cursor position is read after the short wait and passed to the shard unlocks as
        // their screen position.
        Vector3 screenPos = Input.mousePosition;

        // Feet and Hands only play their lines and switch their action off; they never touch the
        // exam flags.
        if (idActionFocus == "Feet") {
            //----------------------------------- DEBUT Si interact

            ShowDialogFrom("TokenDiagnostic_Feet");
            yield return WaitForStep();
            HideDialog();

            //----------------------------------- FIN Si interact
            DeactivateActionFocus("Feet");
        }

        if (idActionFocus == "Hands") {
            //----------------------------------- DEBUT Si interact

            ShowDialogFrom("TokenDiagnostic_Hands");
            yield return WaitForStep();
            HideDialog();

            //----------------------------------- FIN Si interact
            DeactivateActionFocus("Hands");
        }

        // The flag is set before the first yield, so a repeated Torso call skips this block.
        if (idActionFocus == "Torso" && !okTorso) {
            okTorso = true;
            //----------------------------------- DEBUT Si interact

            ShowDialogFromTo("TokenDiagnostic_Torso", 0, 3);
            yield return WaitForStep();
            HideDialog();

            // The torso gives shard index 0 of 2 and the head gives index 1, so the player can
            // collect them in either order.
            yield return UnlockTokenShardFromFocus("TokenPoisoning", "", 0,2,screenPos);

            yield return new WaitForSeconds(0.4f);
            // Resumes the torso dialogue from entry 4, after the shard animation.
            ShowDialogFrom("TokenDiagnostic_Torso", 4);
            yield return WaitForStep();
            HideDialog();

            //----------------------------------- FIN Si interact
            DeactivateActionFocus("Torso");

        } else if (idActionFocus == "Head" && !okHead) {
            okHead = true;
            //----------------------------------- DEBUT Si interact

            ShowDialogFromTo("TokenDiagnostic_Head", 0, 3);
            yield return WaitForStep();
            HideDialog();

            yield return UnlockTokenShardFromFocus("TokenPoisoning", "", 1,2, screenPos);

            yield return new WaitForSeconds(0.4f);
            ShowDialogFrom("TokenDiagnostic_Head", 4);
            yield return WaitForStep();
            HideDialog();

            //----------------------------------- FIN Si interact
            DeactivateActionFocus("Head");
        }

        //----------------------------------- chk si examen done
        if (okHead && okTorso) {
            // Checked after every focus action, so whichever of the torso or head exams finishes
            // second ends the examination.
            yield return new WaitForSeconds(0.3f);
            HideFocus();
            yield return new WaitForSeconds(0.65f);

            UnlockToken("TokenPoisoning");
            yield return new WaitForSeconds(2f);
            CompleteObjective("ExamineSuluk");
            // QuitFocus takes the place of EndActionFocus on this path.
            QuitFocus();
            hasQuit = true;
        }

        if (!hasQuit) EndActionFocus();
    }
}
