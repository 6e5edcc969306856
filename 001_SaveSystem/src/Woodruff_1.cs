/*
 * Handles Woodruff's token reactions in level 1. With at least two sailors in
 * level1.listPistolSailors, TokenTreachery plays a scripted sequence of three dialogue segments
 * with gunshots, sets the weapon-officer flag, unlocks INUA_ACH_1, completes TriggerMutiny and
 * closes the Woodruff scene; with fewer sailors it plays plain dialogue. From OFFICER_TREASON
 * onward, TokenLogbook, TokenLifeboat and TokenFirepower switch to suffixed dialogues. Any other
 * token plays its dialogue from entry 0, and a true CheckPath stops the coroutine without
 * EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Woodruff_1 : InteractiveCharacter
{
    private WoodruffSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = (WoodruffSceneLevel1)parentScene;
        isOurson = true;
        // Hands start empty, and the TokenTreachery sequence calls ShowBothHands before the pistol
        // trigger.
        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenTreachery":
                // For example, two pistol sailors take the kill path, and one takes the plain
                // dialogue.
                if (level1.listPistolSailors.Count >= 2)
                {
                    if (CheckPath("TokenTreachery_Kill"))
                        yield break;
                    // The dialogue is split into entries 0 to 1, 2 to 14 and 15 onward, so sounds,
                    // the flag and the animation happen between segments.
                    ShowDialogFromTo("TokenTreachery_Kill", 0, 1);
                    yield return WaitForStep();
                    HideDialog();
                    yield return new WaitForSeconds(0.4f);
                    // Once this flag is set, WoodruffSceneLevel1.SailorOnPistolAnim no longer
                    // triggers Graham's SetOnCareful.
                    level1.SetOkWeaponOfficer();
                    R.get.audio.Play("Gun3");
                    yield return new WaitForSeconds(1.0f);
                    ShowDialogFromTo("TokenTreachery_Kill", 2, 14);
                    yield return WaitForStep();
                    HideDialog();
                    yield return new WaitForSeconds(0.4f);
                    ShowBothHands();
                    animator.SetTrigger("SetOnPistol");
                    R.get.audio.Play("Gun4");
                    yield return new WaitForSeconds(1.0f);
                    R.get.UnlockAchievement("INUA_ACH_1");
                    ShowDialogFrom("TokenTreachery_Kill", 15);
                    yield return WaitForStep();
                    HideDialog();
                    HideMindMode();
                    CompleteObjective("TriggerMutiny");
                    yield return new WaitForSeconds(1.5f);
                    // shouldExit is set after CloseWoodruff, and EndActionToken still runs after
                    // the switch.
                    level1.CloseWoodruff();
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
            case "TokenLogbook":
                // Any state from OFFICER_TREASON onward uses the "_Reuben" dialogue, and each play
                // sets the logbook flag again.
                if (level1.levelState >= Level1.OFFICER_TREASON)
                {
                    if (CheckPath(token + "_Reuben"))
                        yield break;
                    ShowDialogFrom(token + "_Reuben", 0);
                    yield return WaitForStep();
                    level1.SetOkLogbookOnWoodruff();
                }
                else
                {
                    if (CheckPath(token))
                        yield break;
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;
            case "TokenLifeboat":
                // TokenLifeboat and TokenFirepower follow the same pattern with a "_Gore" suffix
                // but set no flag.
                if (level1.levelState >= Level1.OFFICER_TREASON)
                {
                    if (CheckPath(token + "_Gore"))
                        yield break;
                    ShowDialogFrom(token + "_Gore", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token))
                        yield break;
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;
            case "TokenFirepower":
                if (level1.levelState >= Level1.OFFICER_TREASON)
                {
                    if (CheckPath(token + "_Gore"))
                        yield break;
                    ShowDialogFrom(token + "_Gore", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token))
                        yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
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
}
