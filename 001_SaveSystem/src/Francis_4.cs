/*
 * Character logic for this character's tokens. TokenFire plays its dialog, sets the first of three
 * fire-shard flags on level4, and may unlock TokenWrath. When chopping is allowed, TokenTree
 * selects tree 2 and completes CutTree. Other tokens play the dialog named after the token.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Francis_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenFire")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();

            // The dialog and mind mode are hidden first, so the flag change and any TokenWrath
            // unlock happen on a clear screen.
            HideDialog();
            HideMindMode();

            level4.SetOkShardFire1();

            // Natar_4 and Josephus_4 set shard flags 2 and 3 in the same way, so whichever of the
            // three receives TokenFire last performs the unlock. The unlocked check keeps it from
            // firing twice.
            if (!R.get.tokenManager.dicoTokens["TokenWrath"].unlocked && level4.okShardFire1 && level4.okShardFire2 && level4.okShardFire3)
            {
                yield return new WaitForSeconds(0.2f);

                UnlockToken("TokenWrath");

                yield return new WaitForSeconds(1f);
            }
        }
        else if (token == "TokenTree" && level4.okToChopTree)
        {
            if (CheckPath("TokenTree_ChopTree"))
            {
                yield break;
            }

            ShowDialogFrom("TokenTree_ChopTree", 0);
            yield return WaitForStep();
            HideMindMode();

            level4.SelectTree(2);

            CompleteObjective("CutTree");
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

    public void ShowAxe()
    {
        ShowBothHands();
    }

    public void HideAxe()
    {
        EmptyHands();
    }
}
