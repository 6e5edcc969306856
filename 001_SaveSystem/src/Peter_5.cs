/*
 * Handles tokens used on this character, choosing dialog from the token and the level5 state. Each
 * branch ends the coroutine before EndActionToken when CheckPath returns true. TokenVillage and
 * TokenOneHunter select on exact states, while TokenCamera mixes an exact match with a >= test.
 * Before PETER_NUNA_PICTURE, TokenMeteorite runs the long camera sequence. That sequence advances
 * the state, completes ReportFindings and flags the scene button. John_5 holds a parallel sequence
 * with different entry ranges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Peter_5 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        // Set before base.Init, so the flag is already in place while the base initialization
        // runs.
        isOurson = true;
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);
        switch (token)
        {
            case "TokenVillage":
                // PETER_NUNA_BACK and PETER_PETER_ALONE share the Nuna variant. Any state other
                // than these and PETER_PETER_BACK falls to the plain token dialog.
                if(level5.levelState == Level5.PETER_NUNA_BACK || level5.levelState == Level5.PETER_PETER_ALONE)
                {
                    if (CheckPath("TokenVillage_Nuna")) { yield break; }
                    ShowDialogFrom("TokenVillage_Nuna", 0);
                    yield return WaitForStep();
                }
                else if (level5.levelState == Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenVillage_Alone")) { yield break; }
                    ShowDialogFrom("TokenVillage_Alone", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;

            case "TokenCamera":
                // The exact PETER_PETER_BACK match is tested first, so for that one state it
                // overrides the >= test below.
                if(level5.levelState == Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenCamera_Alone")) { yield break; }
                    ShowDialogFrom("TokenCamera_Alone", 0);
                    yield return WaitForStep();
                }
                else if (level5.levelState >= Level5.PETER_NUNA_PICTURE)
                {
                    if (CheckPath("TokenCamera_Taken")) { yield break; }
                    ShowDialogFrom("TokenCamera_Taken", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;

            case "TokenMeteorite":
                if (level5.levelState >= Level5.PETER_NUNA_PICTURE)
                {
                    if(CheckPath("TokenMeteorite_OkJohn")) { yield break; }
                    ShowDialogFrom("TokenMeteorite_OkJohn", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                    // Forced entries 0 to 21 play first. The dialog then hides for 0.4 s before
                    // the Camera focus opens.
                    ShowDialogForceIDFromTo("Level5_Peter_Camera_Away", 0, 21);
                    yield return WaitForStep();
                    HideDialog();
                    yield return new WaitForSeconds(0.4f);
                    ShowFocus("Camera");
                    yield return new WaitForSeconds(0.35f);
                    // Here entries 22 to 24 play while the focus is shown, and the remainder
                    // starts at 25. The state is set before the step is awaited, so it has already
                    // advanced while these entries show.
                    ShowDialogForceIDFromTo("Level5_Peter_Camera_Away", 22, 24);
                    level5.SetState(Level5.PETER_NUNA_PICTURE);
                    yield return WaitForStep();
                    HideFocus();
                    HideDialog();
                    yield return new WaitForSeconds(0.2f);
                    ShowDialogForceIDFrom("Level5_Peter_Camera_Away", 25);
                    yield return WaitForStep();
                    HideMindMode();
                    CompleteObjective("ReportFindings");
                    R.get.ui.buttonScene.SetNotif(true, true);
                }
                break;

            case "TokenOneHunter":
                if (level5.levelState == Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenOneHunter_Alone")) { yield break; }
                    ShowDialogFrom("TokenOneHunter_Alone", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                    // The objective completes only outside PETER_PETER_BACK, and only after the
                    // dialog step finishes.
                    CompleteObjective("YoungNunaHelp");
                }
                break;

            default:
                if (CheckPath(token)) { yield break; }
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }
        if (!shouldExit)
        {
            EndActionToken();
        }
    }
}
