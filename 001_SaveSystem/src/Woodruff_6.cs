/*
 * Handles tokens given to the Woodruff character in Level6 as a coroutine that shows dialog, waits
 * for the player to step through it, and moves the level forward. Each case returns early when
 * CheckPath(token) is true; otherwise it runs its sequence and goes on to EndActionToken.
 * TokenFear and TokenBear each set their own flag, and whichever comes second gives the order to
 * fire and sets TRYING_TO_SHOOT, so they can be given in either order. In the DESTROYED state,
 * TokenObjective runs the final sequence with saving paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Woodruff_6 : InteractiveCharacter
{
    /// <summary>
    /// Cast from parentScene in Init; the final sequence uses it to trigger Woodruff's end
    /// animation.
    /// </summary>
    private WoodruffSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel6;
        isOurson = true;
    }

    // All possible actions on a character
    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        // The short wait makes the coroutine yield once before any token is handled.
        yield return new WaitForSeconds(0.01f);
        switch (token)
        {
            case "TokenObjective":
                if (level6.levelState == Level6.DESTROYED)
                {
                    if (CheckPath(token + "_Final"))
                        yield break;

                    // Saving stays paused until the objective is completed; ContinueSaving below
                    // is the only resume on this path.
                    R.get.save.StopSaving("Waiting TokenObjective sequence to finish");
                    ShowDialogFrom(token + "_Final");
                    yield return WaitForStep();
                    HideDialog();
                    HideMindMode();
                    yield return new WaitForSeconds(1f);
                    // Triggers the end animation and then waits 5 seconds before the objective
                    // completes and the scene closes.
                    parentSceneType.EndWoodruff();
                    yield return new WaitForSeconds(5f);
                    CompleteObjective("WoodruffIsland");
                    R.get.save.ContinueSaving();
                    level6.CloseWoodruff();
                    shouldExit = true;
                }
                else
                {
                    if (CheckPath(token))
                        yield break;

                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                break;
            case "TokenMateriel":
                if (CheckPath(token))
                    yield break;

                ShowDialog(token);
                yield return WaitForStep();
                HideMindMode();
                HideDialog();
                yield return new WaitForSeconds(.4f);
                ShowFocus("Materiel");
                yield return new WaitForSeconds(.35f);
                // Dialog steps 1 to 2 play while the Materiel focus is shown, and steps from 3
                // onward play after it is hidden.
                ShowDialogFromTo(token, 1, 2);
                yield return WaitForStep();
                HideFocus();
                HideDialog();
                yield return new WaitForSeconds(.2f);
                ShowDialogFrom(token, 3);
                yield return WaitForStep();
                HideDialog();
                level6.SetOkFlameWoodruff();

                // TokenFlame unlocks here only when the Taina and Peter flags are already set,
                // which means Woodruff's flag was the last of the three.
                if (level6.okFlameTaina && level6.okFlamePeter && level6.okFlameWoodruff)
                {
                    yield return new WaitForSeconds(.3f);
                    UnlockTokenSpecial("TokenFlame", "", "Anirniq");
                    yield return new WaitForSeconds(1.5f);
                }
                break;
            case "TokenFear":
                if (CheckPath(token))
                    yield break;

                ShowDialogFrom(token);
                yield return WaitForStep();
                level6.SetOkFearOnWoodruff();

                // The fire order is given only if TokenBear was resolved earlier; otherwise the
                // TokenBear case gives it later.
                if (level6.okBearOnWoodruf)
                {
                    ShowDialogFrom("Order");
                    yield return WaitForStep();
                    HideMindMode();
                    R.get.ui.buttonScene.SetNotif(true, true);
                    CompleteObjective("FireCanon");
                    level6.SetState(Level6.TRYING_TO_SHOOT);
                }
                break;
            case "TokenBear":
                if (CheckPath(token))
                    yield break;

                ShowDialogFrom(token);
                yield return WaitForStep();
                level6.SetOkBearOnWoodruff();

                // This mirrors the TokenFear case: the order is given only if fear was resolved
                // first.
                if (level6.okFearOnWoodruf)
                {
                    ShowDialogFrom("Order");
                    yield return WaitForStep();
                    HideMindMode();
                    R.get.ui.buttonScene.SetNotif(true, true);
                    CompleteObjective("FireCanon");
                    level6.SetState(Level6.TRYING_TO_SHOOT);
                }
                break;
            case "TokenIsland":
                if (CheckPath(token))
                    yield break;

                ShowDialogFrom(token);
                yield return WaitForStep();
                HideDialog();
                HideMindMode();
                HideFocus();
                // Peter and Taina are opened only before TAINA_PETER_OPENED is reached, so a later
                // TokenIsland just plays its dialog.
                if (level6.levelState < Level6.TAINA_PETER_OPENED)
                {
                    CompleteObjective("WoodruffExplore");
                    yield return new WaitForSeconds(2.5f);
                    level6.OpenPeterAndTaina();
                    shouldExit = true;
                }
                break;
            default:
                if (CheckPath(token))
                    yield break;

                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }
        // Every case that does not exit early through yield break reaches this line.
        EndActionToken();
    }

}
