/*
 * Interactive character handling the tokens and focus actions given to Taina in level 1.
 * ResolveTokenCoroutine first lets CheckPath take over, in which case the coroutine ends at once,
 * and may rename the token according to the level state. It then plays that token's dialog
 * sequence, sometimes opening a focus or advancing the level, and finishes with EndActionToken.
 * ResolveFocusCoroutine handles the Teeth and Hole focus actions; each unlocks one of two
 * TokenMutiny shards, and once both are done the full token unlocks and the focus is quit.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Taina_1 : InteractiveCharacter
{
    TainaSceneLevel1 parentSceneType;

    /// <summary>
    /// Each flag is set the first time its focus action is handled and is never cleared. When both
    /// are true, the full TokenMutiny unlock runs.
    /// </summary>
    bool okTeeth = false;
    bool okHole = false;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel1;
        isOurson = true;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        // Cleared for every token. It is set again only in the TokenSkull and TokenMutiny
        // branches, right after OpenWoodruff or EndLevel.
        shouldExit = false;
        switch (token)
        {
            case "TokenReport":
                {
                    if (CheckPath(token))
                    {
                        yield break;
                    }

                    break;
                }
            case "TokenSkull":
                {
                    // Before WOODRUFF_CLOSED the skull stays plain TokenSkull. From then on it
                    // becomes TokenSkull_Officer, and saving stops until the officer sequence
                    // calls ContinueSaving.
                    if (level1.levelState < Level1.WOODRUFF_CLOSED)
                    {
                        break;
                    }

                    token = "TokenSkull_Officer";
                    if (CheckPath(token))
                    {
                        yield break;
                    }
                    R.get.save.StopSaving("");

                    break;
                }
            case "TokenMutiny":
                {
                    if (CheckPath(token))
                    {
                        yield break;
                    }
                    break;
                }
            case "TokenArchaeology":
                {
                    // The _Skulls variant applies only from PULLEY_UP up to, but not including,
                    // CLICK_SKULLS. Outside that range TokenArchaeology falls to the generic
                    // branch.
                    if (level1.levelState >= Level1.PULLEY_UP && level1.levelState < Level1.CLICK_SKULLS)
                    {
                        if (CheckPath(token + "_Skulls"))
                        {
                            yield break;
                        }
                    }
                    break;
                }
        }

        // Dispatch uses the possibly renamed token. TokenReport, TokenSkull_Officer, TokenSkull,
        // TokenMutiny and the ranged TokenArchaeology have scripted sequences. Any other token
        // checks CheckPath and plays its dialog from step 0.
        if (token == "TokenReport")
        {
            ShowDialog(token, 0);
            yield return WaitForStep();
            HideDialog();
            HideMindMode();
            yield return new WaitForSeconds(0.45f);
            // The dialog and mind mode are hidden before the Notes focus opens. The dialog resumes
            // from step 1 only after the player quits the focus.
            ShowFocusAllowQuit("Notes");
            yield return WaitForQuitFocus();
            yield return new WaitForSeconds(0.35f);
            ShowDialogFrom(token, 1);
            yield return WaitForStep();
        }
        else if (token == "TokenSkull_Officer")
        {
            // Steps 0 to 8 play before the Crane2 focus opens, and step 9 plays over it.
            ShowDialogFromTo(token, 0, 8);
            yield return WaitForStep();
            HideDialog();
            HideMindMode();
            yield return new WaitForSeconds(0.4f);
            ShowFocus("Crane2");
            ShowDialog(token, 9);
            yield return WaitForStep();
            HideDialog();

            // If TokenMutiny is already unlocked, the focus closes at once. Otherwise the tutorial
            // is set to FOCUS_ON and the player must quit the focus before the conclusion plays.
            if (R.get.tokenManager.IsTokenUnlocked("TokenMutiny"))
            {
                R.get.ui.currentFocus.DeactivateActions();
                HideFocus();
                yield return new WaitForSeconds(0.35f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                R.get.ui.tuto.SetState(Tuto.FOCUS_ON);
                yield return WaitForQuitFocus();
                yield return new WaitForSeconds(0.35f);
            }

            ShowDialogFrom(token + "_Conclusion", 0);
            // Saving resumes here, matching the StopSaving call made when the token was renamed.
            R.get.save.ContinueSaving("");
            yield return WaitForStep();
        }
        else if (token == "TokenSkull")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialog(token, 0);
            yield return WaitForStep();
            HideDialog();
            HideMindMode();
            yield return new WaitForSeconds(0.5f);
            ShowFocus("Crane1");
            yield return new WaitForSeconds(0.5f);
            ShowDialogFrom(token, 1);
            yield return WaitForStep();
            HideDialog();
            HideFocus();

            // The objective and OpenWoodruff run only the first time, while the level is still
            // before WOODRUFF_OPENED.
            if (level1.levelState < Level1.WOODRUFF_OPENED)
            {
                yield return new WaitForSeconds(0.95f);
                CompleteObjective("LearnResearch");

                level1.OpenWoodruff();
                shouldExit = true;
            }
        }
        else if (token == "TokenMutiny")
        {
            ShowDialogFrom(token, 0);
            yield return WaitForStep();
            HideDialog();
            HideMindMode();
            yield return new WaitForSeconds(1.5f);

            // TokenMutiny ends the level after a 1.5 s pause.
            level1.EndLevel();
            shouldExit = true;
        }
        else if (token == "TokenArchaeology" && level1.levelState >= Level1.PULLEY_UP && level1.levelState < Level1.CLICK_SKULLS)
        {
            ShowDialogFrom(token + "_Skulls", 0);
            yield return WaitForStep();
        }
        else
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();
        }

        EndActionToken();
    }

    public override IEnumerator ResolveFocusCoroutine(string idActionFocus)
    {
        bool hasQuit = false;
        // The mouse position is read before the first wait, so each shard unlock starts from the
        // click point.
        var screenPos = Input.mousePosition;

        yield return new WaitForSeconds(0.01f);

        if (idActionFocus == "Teeth" && !okTeeth)
        {
            okTeeth = true;
            R.get.ui.tuto.SetState(Tuto.FOCUS_OK);
            ShowDialogFrom("TokenSkull_Officer_Filling", 0);
            yield return WaitForStep();
            HideDialog();
            // This is shard 0 of 2 and Hole gives shard 1, so either click order fills both.
            yield return UnlockTokenShardFromFocus("TokenMutiny", "", 0, 2, screenPos);
            DeactivateActionFocus("Teeth");
        }
        else if (idActionFocus == "Hole" && !okHole)
        {
            okHole = true;
            R.get.ui.tuto.SetState(Tuto.FOCUS_OK);
            ShowDialogFrom("TokenSkull_Officer_Bullet", 0);
            yield return WaitForStep();
            HideDialog();
            yield return UnlockTokenShardFromFocus("TokenMutiny", "", 1, 2, screenPos);
            DeactivateActionFocus("Hole");
        }


        // Once both spots are done, the focus hides and the full token unlocks. QuitFocus then
        // takes the place of EndActionFocus.
        if (okTeeth && okHole)
        {
            yield return new WaitForSeconds(0.3f);
            HideFocus();
            yield return new WaitForSeconds(0.6f);

            UnlockToken("TokenMutiny", "");
            yield return new WaitForSeconds(1.75f);
            QuitFocus();
            hasQuit = true;
        }

        // EndActionFocus runs whenever the focus was not quit above, including clicks on a spot
        // already handled.
        if (!hasQuit)
        {
            EndActionFocus();
        }
    }
}
