/*
 * Character logic for this character's tokens. TokenFire plays its dialog and then sets the second
 * fire-shard flag on level4. If that completes the set of three, it unlocks TokenWrath, with waits
 * around the unlock. Other tokens only play the dialog named after the token.
 */
using System.Collections;
using UnityEngine;

public class Natar_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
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

            HideDialog();
            HideMindMode();

            level4.SetOkShardFire2();

            // Shared with Francis_4 and Josephus_4; the three flags can be set in any order, and
            // only the call that finds all three set and TokenWrath still locked unlocks it.
            if (!R.get.tokenManager.dicoTokens["TokenWrath"].unlocked && level4.okShardFire1 && level4.okShardFire2 && level4.okShardFire3)
            {
                yield return new WaitForSeconds(1.25f);

                UnlockToken("TokenWrath");

                yield return new WaitForSeconds(1.85f);
            }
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
}
