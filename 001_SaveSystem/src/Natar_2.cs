/*
 * Resolves tokens given to this character. Each case waits 0.01 seconds and plays its dialog only
 * when CheckPath returns false; otherwise it ends without EndActionToken. The bell and meat cases
 * share a follow-up: while level2.okLanguageUnlocked is false, they call SetOkLanguageUnlocked and
 * play the forced "Level2_Woodruff_Language" dialog. The language case uses the "TokenLanguage_V2"
 * key for both check and dialog once level2.okLanguageOnSuluk is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Natar_2 : InteractiveCharacter
{
    WoodruffSceneLevel2 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel2;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenBell":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();

                    // The forced dialog uses a fixed ID rather than the token. The same block runs
                    // in Atuat_2 and Aua_2, so whichever character first gets one of these tokens
                    // while the flag is false plays it.
                    if (!level2.okLanguageUnlocked)
                    {
                        level2.SetOkLanguageUnlocked();
                        ShowDialogForceIDFrom("Level2_Woodruff_Language");
                        yield return WaitForStep();
                    }
                }
                else yield break;
                break;

            case "TokenMeat":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();

                    if (!level2.okLanguageUnlocked)
                    {
                        level2.SetOkLanguageUnlocked();
                        ShowDialogForceIDFrom("Level2_Woodruff_Language");
                        yield return WaitForStep();
                    }
                }
                else yield break;
                break;

                          //-------------- LANGUAGE ---------------//
            case "TokenLanguage":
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

                              //------------------------ BASE ----------------------//
            default:
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                else yield break;
                break;
        }

        // shouldExit is read only here, after the switch. When it is set, the coroutine ends
        // without EndActionToken.
        if (!shouldExit) EndActionToken();
    }
}
