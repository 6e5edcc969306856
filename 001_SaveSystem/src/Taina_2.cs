/*
 * Handles Taina's reactions in level 2 to tokens and to focus actions, which drive most of the
 * level's progress. Repeated TokenBox uses move the state through the SAMMY_REFUSAL steps, and
 * once at SAMMY_REFUSAL_3 they open the box with saving paused. TokenArtefacts completes the
 * OpenBox objective and opens the Woodruff scene. TokenSymbol shows the interactive artefacts
 * focus and ends the level. ResolveFocusCoroutine handles the "Symbol" focus action, which plays
 * the TokenSymbol entries that the token branch skips. Whenever CheckPath returns true, the
 * coroutine exits without EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Taina_2 : InteractiveCharacter
{
    private TainaSceneLevel2 parentSceneType;
    private bool okSymbol;

    public override void Init(Scene _currentScene)
    {
        //overrides
        isOurson = true;

        base.Init(_currentScene);

        parentSceneType = (TainaSceneLevel2)parentScene;

        ShowBothHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenSymbol":
                if (CheckPath(token))
                    yield break;
                ShowDialog(token, 0);
                yield return WaitForStep();
                HideDialog();

                HideMindMode();

                yield return new WaitForSeconds(0.4f);
                ShowFocus("ArtefactsInteractive");

                // Entries 1 to 4 play while the focus is open. Entries 5 to 8 belong to the
                // "Symbol" focus action in ResolveFocusCoroutine, and entry 9 onward plays after
                // the focus closes.
                ShowDialogFromTo(token, 1, 4);
                yield return WaitForStep();
                HideDialog();

                // Waits until the focus is quit, for example by the QuitFocus call at the end of
                // the "Symbol" focus sequence.
                yield return WaitForQuitFocus();

                yield return new WaitForSeconds(0.35f);

                ShowDialogFrom(token, 9);
                yield return WaitForStep();

                R.get.UnlockAchievement("INUA_ACH_3");
                HideDialog();
                
                yield return new WaitForSeconds(1f);

                level2.EndLevel();
                // shouldExit is set after EndLevel, and EndActionToken still runs after the
                // switch.
                shouldExit = true;
                break;

            case "TokenBox":
                // The >= test includes later states, so the "_Ok" dialogue plays on every later
                // use, but only the exact SAMMY_REFUSAL_3 case opens the box.
                if (level2.levelState >= Level2.SAMMY_REFUSAL_3)
                {
                    if (CheckPath(token + "_Ok"))
                        yield break;
                    ShowDialogFromTo(token + "_Ok", 0, 18);

                    yield return WaitForStep();

                    // Runs only once, because SetState(BOX_OPENED) raises levelState to 5 and
                    // later uses then skip this block.
                    if (level2.levelState == Level2.SAMMY_REFUSAL_3)
                    {
                        yield return new WaitForSeconds(0.2f);
                        R.get.save.StopSaving("");
                        level2.SetState(Level2.BOX_OPENED);
                        yield return new WaitForSeconds(0.9f);
                        parentSceneType.SetTainaLookDown();
                        yield return new WaitForSeconds(0.5f);
                    }

                    ShowDialogFrom(token + "_Ok", 19);
                    yield return WaitForStep();
                    // After the closing dialogue, the scene refreshes the crate's activation, and
                    // saving resumes.
                    parentSceneType.RefreshCaisseActivation();
                    R.get.save.ContinueSaving("");
                }
                else
                {
                    // Each use advances one step. States 0 or 1 go to SAMMY_REFUSAL_1 through the
                    // final else, 2 goes to 3, and 3 goes to 4.
                    if(level2.levelState == Level2.SAMMY_REFUSAL_2)
                    {
                        if (CheckPath("TokenBox_2"))
                            yield break;
                        ShowDialogFrom("TokenBox_2", 0);
                        yield return WaitForStep();
                        level2.SetState(Level2.SAMMY_REFUSAL_3);
                    }
                    else if (level2.levelState == Level2.SAMMY_REFUSAL_1)
                    {
                        if (CheckPath("TokenBox_1"))
                            yield break;
                        ShowDialogFrom("TokenBox_1", 0);
                        yield return WaitForStep();
                        level2.SetState(Level2.SAMMY_REFUSAL_2);

                    }
                    else
                    {
                        if (CheckPath(token))
                            yield break;
                        ShowDialogFrom(token, 0);
                        yield return WaitForStep();
                        level2.SetState(Level2.SAMMY_REFUSAL_1);
                    }
                }
                break;

            case "TokenArtefacts":
                if (CheckPath(token))
                    yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                HideDialog();

                HideMindMode();

                // From WOODRUFF_OPENED onward the dialogue still plays, but there is no objective,
                // map change or exit.
                if (level2.levelState < Level2.WOODRUFF_OPENED)
                {
                    
                    yield return new WaitForSeconds(0.95f);

                    CompleteObjective("OpenBox");
                    level2.OpenWoodruff();
                    shouldExit = true;
                }

                break;

            default:
                if (CheckPath(token))
                    yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }

    public override IEnumerator ResolveFocusCoroutine(string idActionFocus)
    {
        // Set once QuitFocus has been called, so EndActionFocus is then skipped.
        bool hasQuit = false;

        yield return new WaitForSeconds(0.01f);

        if(idActionFocus == "Symbol")
        {
            // okSymbol makes this sequence run once per instance. Later "Symbol" actions, and any
            // other idActionFocus, only end the focus action.
            if (!okSymbol)
            {
                okSymbol = true;
                parentSceneType.ShowSymbolGlow();

                yield return new WaitForSeconds(1.75f);

                ShowDialogFromTo("TokenSymbol", 5, 8);

                yield return WaitForStep();
                HideDialog();

                yield return new WaitForSeconds(0.3f);

                QuitFocus();
                hasQuit = true;
            }
        }

        

        if (!hasQuit)
            EndActionFocus();
    }
}
