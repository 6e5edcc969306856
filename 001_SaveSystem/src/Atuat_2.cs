/*
 * Resolves tokens given to this character. After a 0.01-second wait it picks a dialog by token and
 * plays it only when CheckPath returns false. It then calls EndActionToken unless shouldExit is
 * set. The language token switches to the "TokenLanguage_V2" key once level2.okLanguageOnSuluk is
 * set. The bell token can also unlock the level's language flag and play a forced dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Atuat_2 : InteractiveCharacter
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
            case "TokenLanguage":
                // CheckPath and ShowDialogFrom both get the variant key here, not the token
                // itself.
                if (level2.okLanguageOnSuluk)
                {
                    if (!CheckPath("TokenLanguage_V2"))
                    {
                        ShowDialogFrom("TokenLanguage_V2");
                        yield return WaitForStep();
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
                break;

            case "TokenBell":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();

                    // This check, set and play block also appears in the bell and meat cases of
                    // Aua_2 and Natar_2, all guarded by the same level2 flag.
                    if (!level2.okLanguageUnlocked)
                    {
                        level2.SetOkLanguageUnlocked();
                        ShowDialogForceIDFrom("Level2_Woodruff_Language");
                        yield return WaitForStep();
                    }
                }
                else yield break;
                break;

            default:
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                else yield break;
                break;
        }

        // Every yield break above returns before this line, so EndActionToken runs only after a
        // dialog has played and shouldExit is false.
        if (!shouldExit) EndActionToken();
    }
}
