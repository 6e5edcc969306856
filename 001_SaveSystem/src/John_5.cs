/*
 * Reacts when a token is used on this character, choosing dialog by token name and by the level5
 * state. Each branch first calls CheckPath with its dialog key. When that returns true, yield
 * break stops the coroutine and EndActionToken is skipped. The TokenVillage branch records
 * okShardJohn. Together with the matching branches in Larin_5 and Mike_5, it unlocks
 * TokenMeteorite once all three shard flags are set. The long TokenMeteorite branch advances the
 * state to PETER_NUNA_PICTURE.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class John_5 : InteractiveCharacter
{
    private PeterSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel5;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);
        switch (token)
        {
            case "TokenMeteorite":
                // The >= tests rely on the state constants being ordered, so this covers
                // PETER_NUNA_PICTURE and every state compared greater. Once the long branch below
                // has set that state, later uses take this short branch.
                if (level5.levelState >= Level5.PETER_NUNA_PICTURE)
                {
                    if (CheckPath("TokenMeteorite_OkPeter")) { yield break; }
                    ShowDialogFrom("TokenMeteorite_OkPeter", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                    // Forced entries 0 to 21 play first. The dialog then hides for the Camera
                    // focus, entries 22 and 23 play, and the rest from entry 24 follows once the
                    // focus closes.
                    ShowDialogForceIDFromTo("Level5_Peter_Camera_Away", 0, 21);
                    yield return WaitForStep();
                    HideDialog();
                    yield return new WaitForSeconds(0.4f);
                    ShowFocus("Camera");
                    yield return new WaitForSeconds(0.35f);
                    ShowDialogForceIDFromTo("Level5_Peter_Camera_Away", 22, 23);
                    // The state changes before the step is awaited, so it has already advanced
                    // while entries 22 and 23 are shown.
                    level5.SetState(Level5.PETER_NUNA_PICTURE);
                    yield return WaitForStep();
                    HideFocus();
                    HideDialog();
                    yield return new WaitForSeconds(0.2f);
                    ShowDialogForceIDFrom("Level5_Peter_Camera_Away", 24);
                    yield return WaitForStep();
                    HideMindMode();
                    CompleteObjective("ReportFindings");
                    R.get.ui.buttonScene.SetNotif(true, true);
                }
                break;

            case "TokenVillage":
                if (level5.levelState >= Level5.PETER_PETER_MOVED)
                {
                    if (CheckPath("TokenVillage_PeterLeft")) { yield break; }
                    ShowDialogFrom("TokenVillage_PeterLeft", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    // Saving is paused here and resumed only at the end of this branch, after the
                    // shard flag and any TokenMeteorite unlock.
                    R.get.save.StopSaving();
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();

                    // The flag is set before the checks below, which read only the other two
                    // shards. For example, okShardLarin true with okShardMike false plays
                    // OneShardGeiger. With both true, AllShards plays and the unlock below
                    // follows.
                    level5.SetOkShardJohn();
                    if (!level5.okShardLarin && !level5.okShardMike)
                    {
                        ShowDialogFrom("TokenVillage_NoShards", 0);
                        yield return WaitForStep();
                    }
                    else if (level5.okShardLarin && !level5.okShardMike)
                    {
                        ShowDialogFrom("TokenVillage_OneShardGeiger", 0);
                        yield return WaitForStep();
                    }
                    else if (!level5.okShardLarin && level5.okShardMike)
                    {
                        ShowDialogFrom("TokenVillage_OneShardRocks", 0);
                        yield return WaitForStep();
                    }
                    else if (level5.okShardLarin && level5.okShardMike)
                    {
                        ShowDialogFrom("TokenVillage_AllShards", 0);
                        yield return WaitForStep();
                    }
                    HideDialog();
                    HideMindMode();
                    // The unlocked check stops a second unlock. Larin_5 and Mike_5 run the same
                    // test when their own shard is recorded last.
                    if(!R.get.tokenManager.dicoTokens["TokenMeteorite"].unlocked && level5.okShardLarin && level5.okShardMike)
                    {
                        yield return new WaitForSeconds(0.8f);
                        UnlockToken("TokenMeteorite");
                        yield return new WaitForSeconds(1.5f);
                    }
                    R.get.save.ContinueSaving();
                }
                break;

            case "TokenCamera":
                // PETER_PETER_BACK is tested first, so its dialog wins when both >= tests hold.
                if (level5.levelState >= Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenCamera_Back")) { yield break; }
                    ShowDialogFrom("TokenCamera_Back", 0);
                    yield return WaitForStep();
                }
                else if(level5.levelState >= Level5.PETER_NUNA_PICTURE)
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

            default:
                if (CheckPath(token)) { yield break; }
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }
        // EndActionToken runs only when shouldExit is not set. The yield break exits above skip it
        // as well.
        if (!shouldExit)
        {
            EndActionToken();
        }
    }
}
