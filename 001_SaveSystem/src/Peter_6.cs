/*
 * Handles tokens given to Peter in level 6. Each case first calls CheckPath; if it returns true,
 * the coroutine exits without reaching EndActionToken. Otherwise it plays dialog, and the longer
 * sequences pause saving until Level6 has been updated. TokenCamera sets Peter filming,
 * TokenObjective picks one of three sequences from the level state and camera flag, and TokenFlare
 * records Peter's flame. Any other token plays its plain dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Peter_6 : InteractiveCharacter
{
    PeterSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel6;
        isOurson = true;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenCamera":
                {
                    // StopSaving comes after the path check, so an early exit never leaves saving
                    // paused.
                    if (CheckPath(token)) yield break;

                    R.get.save.StopSaving("Waiting " + token + " sequence to finish");

                    ShowDialog(token, 0);
                    yield return WaitForStep();
                    HideMindMode();
                    HideDialog();
                    yield return new WaitForSeconds(0.4f);

                    ShowFocus("Camera");
                    yield return new WaitForSeconds(0.35f);

                    ShowDialog(token, 1);
                    yield return WaitForStep();
                    HideDialog();

                    level6.SetOkPeterCamera();

                    ShowDialogFrom(token, 2);
                    yield return WaitForStep();
                    HideFocus();
                    HideDialog();

                    R.get.save.ContinueSaving();

                    yield return new WaitForSeconds(0.2f);
                }

                break;

            case "TokenObjective":
                {
                    // At DESTROYED the "_Final" dialog closes Peter's part. After the end
                    // animation and a 3 s wait, the objective completes and saving resumes.
                    // ClosePeter then deactivates the scene, possibly starting the ending, and
                    // shouldExit is set.
                    if (level6.levelState == Level6.DESTROYED)
                    {
                        if (CheckPath(token + "_Final")) yield break;

                        R.get.save.StopSaving("Waiting " + token + " sequence to finish");

                        ShowDialogFrom(token + "_Final", 0);
                        yield return WaitForStep();
                        HideDialog();
                        HideMindMode();

                        yield return new WaitForSeconds(1);

                        parentSceneType.EndPeter();

                        yield return new WaitForSeconds(3);

                        CompleteObjective("PeterIsland");

                        R.get.save.ContinueSaving();

                        level6.ClosePeter();
                        shouldExit = true;
                    }
                    else
                    {
                        // Before destruction, the camera flag chooses between two sequences. With
                        // it, the island sequence completes "PeterBear"; without it, the plain
                        // objective dialog plays with no save pause.
                        if (level6.okPeterCamera)
                        {
                            if (CheckPath(token + "_OkCamera")) yield break;

                            R.get.save.StopSaving("Waiting " + token + " sequence to finish");

                            ShowDialog(token + "_OkCamera", 0);
                            yield return WaitForStep();
                            HideMindMode();
                            HideDialog();
                            yield return new WaitForSeconds(0.4f);

                            ShowFocus("Island");
                            yield return new WaitForSeconds(0.35f);

                            ShowDialogFromTo(token + "_OkCamera", 1, 2);
                            yield return WaitForStep();
                            HideFocus();
                            HideDialog();
                            yield return new WaitForSeconds(0.2f);

                            ShowDialogFrom(token + "_OkCamera", 3);
                            yield return WaitForStep();
                            CompleteObjective("PeterBear");

                            R.get.save.ContinueSaving();
                        }
                        else
                        {
                            if (CheckPath(token)) yield break;

                            ShowDialogFrom(token, 0);
                            yield return WaitForStep();
                        }
                    }
                }

                break;

            case "TokenFlare":
                {
                    if (CheckPath(token)) yield break;

                    R.get.save.StopSaving("Waiting TokenFlare sequence to finish");

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();

                    // The flag is set before the check, so if Peter's flame is the last of the
                    // three, TokenFlame is unlocked toward "Anirniq" here. Saving stays paused
                    // across that unlock.
                    level6.SetOkFlamePeter();

                    if (level6.okFlameTaina && level6.okFlamePeter && level6.okFlameWoodruff)
                    {
                        yield return new WaitForSeconds(0.3f);
                        UnlockTokenSpecial("TokenFlame", "", "Anirniq");
                        yield return new WaitForSeconds(1.5f);
                    }

                    R.get.save.ContinueSaving();
                }

                break;

            default:
                {
                    if (CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }

                break;
        }

        // Reached by every case that gets past CheckPath.
        EndActionToken();
    }
}
