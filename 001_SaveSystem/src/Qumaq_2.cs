/*
 * Resolves tokens given to this character. The bell case plays its dialog and records the bell
 * shard. Then, if TokenUnderstanding is still locked and both shards are set, it hides the dialog
 * and mind mode, completes "GetAlong" and unlocks TokenUnderstanding. The language case uses the
 * "TokenLanguage_V2" key once level2.okLanguageOnSuluk is set, and other tokens only play their
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Qumaq_2 : InteractiveCharacter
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
                           //-------------------- BELL -----------------//
            case "TokenBell":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();

                    level2.SetOkBellShard();

                    // This reward block is the same as in Aua_2 and William_2. The
                    // TokenUnderstanding check keeps it from running again when another character
                    // later sees both shards set.
                    if (!R.get.tokenManager.IsTokenUnlocked("TokenUnderstanding") && level2.okBellShard && level2.okMeatShard)
                    {
                        HideDialog();
                        HideMindMode();

                        // Runs after the dialog and mind mode are hidden. The 1 s and 1.5 s waits
                        // leave 2.5 s before the coroutine reaches EndActionToken.
                        CompleteObjective("GetAlong");
                        yield return new WaitForSeconds(1f);

                        UnlockToken("TokenUnderstanding");
                        yield return new WaitForSeconds(1.5f);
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

        if (!shouldExit) EndActionToken();
    }
}
