/*
 * Handles tokens used on this character, choosing dialog by token and level5 state. A true
 * CheckPath result ends the coroutine before EndActionToken. TokenGeiger records okShardLarin and
 * unlocks TokenMeteorite when okShardJohn and okShardMike are already set. This completes the
 * three-shard set shared with John_5 and Mike_5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Larin_5 : InteractiveCharacter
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
            case "TokenGeiger":
                if (CheckPath(token)) { yield break; }
                // Saving is paused from before the dialog until after the flag and any unlock.
                // ContinueSaving at the end of the case resumes it.
                R.get.save.StopSaving();
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                level5.SetOkShardLarin();
                HideDialog();
                HideMindMode();
                // Only the other two flags are read, because this character's flag was just set.
                // The unlocked check prevents a second unlock.
                if(!R.get.tokenManager.dicoTokens["TokenMeteorite"].unlocked && level5.okShardJohn && level5.okShardMike)
                {
                    yield return new WaitForSeconds(0.8f);
                    UnlockToken("TokenMeteorite");
                    yield return new WaitForSeconds(1.5f);
                }
                R.get.save.ContinueSaving();
                break;

            case "TokenCamera":
                // The PETER_PETER_BACK test comes first, so it takes precedence when both >= tests
                // hold.
                if (level5.levelState >= Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenCamera_Back")) { yield break; }
                    ShowDialogFrom("TokenCamera_Back", 0);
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

            case "TokenVillage":
                if (CheckPath(token)) { yield break; }
                // Dialog entries 0 to 2 play, the achievement unlocks between the steps, and the
                // dialog then continues from entry 3.
                ShowDialogFromTo(token, 0, 2);
                yield return WaitForStep();
                R.get.UnlockAchievement("INUA_ACH_10");
                ShowDialogFrom(token, 3);
                yield return WaitForStep();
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
