/*
 * Handles tokens used on this character. TokenFire sets the first fire shard flag and, once all
 * three fire shards are set and TokenWrath is still locked, unlocks TokenWrath between two timed
 * pauses. When chopping is allowed, TokenTree follows the same dialog choice as Qumaq_4 but
 * selects tree 2. If CheckPath returns true, the coroutine stops before EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reuben_4 : InteractiveCharacter
{

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenFire":
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();

                HideDialog();

                HideMindMode();
                // The flag is set before the check below, so this shard counts toward the
                // three-shard condition straight away.
                level4.SetOkShardFire1();
                // The unlocked test stops a second unlock when this dialog repeats. For example,
                // with shards 2 and 3 already true, this call completes the set and unlocks
                // TokenWrath; if either is false, nothing unlocks here.
                if (!R.get.tokenManager.dicoTokens["TokenWrath"].unlocked && level4.okShardFire1 && level4.okShardFire2 && level4.okShardFire3)
                {
                    // The pauses of 1.25 s and 1.85 s around the unlock delay EndActionToken by
                    // 3.1 s in total.
                    yield return new WaitForSeconds(1.25f);
                    UnlockToken("TokenWrath", "");
                    yield return new WaitForSeconds(1.85f);
                }
                break;

            case "TokenTree":
                if (level4.okToChopTree)
                {
                    if (level4.currentTree == -1)
                    {
                        if (CheckPath("TokenTree_ChopTree")) yield break;
                        ShowDialogFrom("TokenTree_ChopTree");
                        yield return WaitForStep();
                    }
                    else
                    {
                        if (CheckPath("TokenTree_ChopTree_Alt")) yield break;
                        ShowDialogFrom("TokenTree_ChopTree_Alt");
                        yield return WaitForStep();
                    }

                    HideMindMode();
                    // Tree 2 is this character's number; Qumaq_4 passes 1.
                    level4.SelectTree(2);
                    CompleteObjective("CutTree");
                }
                else
                {
                    if (CheckPath(token)) yield break;
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                break;
            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }




    /// <summary>
    /// Unlike Qumaq_4, no axe object is toggled here; only the hand state changes.
    /// </summary>
    public void ShowAxe()
    {
        ShowBothHands();
    }

    public void HideAxe()
    {
        EmptyHands();
    }


}
