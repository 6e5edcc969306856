/*
 * Answers tokens with dialog. The meat token also records the meat shard through
 * level2.SetOkMeatShard. If the bell shard is recorded and TokenUnderstanding is still locked, it
 * then hides the dialog and mind mode, completes "GetAlong" and unlocks TokenUnderstanding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class William_2 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token != null && token == "TokenMeat")
        {
            if (!CheckPath(token))
            {
                ShowDialogFrom(token);
                yield return WaitForStep();

                // Recorded before the check, so if Aua_2 or Qumaq_2 recorded the bell shard
                // earlier, this call completes the pair and runs the reward.
                level2.SetOkMeatShard();

                if (!R.get.tokenManager.IsTokenUnlocked("TokenUnderstanding") && level2.okBellShard && level2.okMeatShard)
                {
                    HideDialog();
                    HideMindMode();

                    CompleteObjective("GetAlong");
                    yield return new WaitForSeconds(1f);

                    UnlockToken("TokenUnderstanding");
                    yield return new WaitForSeconds(1.5f);
                }
            }
            else yield break;
        }
        else
        {
            if (!CheckPath(token))
            {
                ShowDialogFrom(token);
                yield return WaitForStep();
            }
            else yield break;
        }

        EndActionToken();
    }
}
