/*
 * Character logic for this character's tokens, with one branch for TokenSymbols. After level4
 * records the carving intro, TokenSymbols plays the dialog keyed TokenSymbols_Hint; before that,
 * it plays the plain TokenSymbols dialog. Every other token plays its own dialog, and an early
 * CheckPath exit skips EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class Henry_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenSymbols")
        {
            // The _Hint key is built by appending a suffix to the token name, so the dialog data
            // must contain an entry named exactly TokenSymbols_Hint.
            if (level4.okIntroWoodruffCarving)
            {
                if (CheckPath(token + "_Hint"))
                {
                    yield break;
                }

                ShowDialogFrom(token + "_Hint", 0);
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
