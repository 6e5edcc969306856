/*
 * Handles tokens used on this character. A true CheckPath result stops the coroutine before
 * EndActionToken. TokenRocks records okShardMike and unlocks TokenMeteorite when okShardLarin and
 * okShardJohn are already set. John_5 and Larin_5 run the same three-flag test, so whichever shard
 * is recorded last triggers the unlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mike_5 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);
        switch (token)
        {
            case "TokenRocks":
                if (CheckPath(token)) { yield break; }
                R.get.save.StopSaving();
                // Only entry 0 plays before the dialog hides for the Meteorite focus. The rest,
                // from entry 1, plays while the focus is shown.
                ShowDialog(token, 0);
                yield return WaitForStep();
                HideDialog();
                HideMindMode();
                yield return new WaitForSeconds(0.4f);
                ShowFocus("Meteorite");
                yield return new WaitForSeconds(0.4f);
                ShowDialogFrom(token, 1);
                yield return WaitForStep();
                // The flag is set after the second dialog step, so it stays unset if the coroutine
                // stops before then.
                level5.SetOkShardMike();
                HideFocus();
                HideDialog();
                if(!R.get.tokenManager.dicoTokens["TokenMeteorite"].unlocked && level5.okShardLarin && level5.okShardJohn)
                {
                    yield return new WaitForSeconds(0.8f);
                    UnlockToken("TokenMeteorite");
                    yield return new WaitForSeconds(1.5f);
                }
                // Saving resumes only after the flag and any unlock, pairing with StopSaving at
                // the start of this case.
                R.get.save.ContinueSaving();
                break;

            case "TokenCamera":
                // The PETER_PETER_BACK test comes first, so it wins when both >= tests hold.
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
