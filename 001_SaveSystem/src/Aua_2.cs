/*
 * Resolves tokens given to this character. In each case it plays the token's dialog only when
 * CheckPath returns false; otherwise the coroutine ends at once without EndActionToken. The meat
 * token can trigger the forced "Level2_Woodruff_Language" dialog. The language token uses the
 * "TokenLanguage_V2" key when level2.okLanguageOnSuluk is set. The bell token records the bell
 * shard. Once both shards are recorded and TokenUnderstanding is still locked, the bell case
 * closes the dialog, completes "GetAlong" and unlocks TokenUnderstanding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Aua_2 : InteractiveCharacter
{
    WoodruffSceneLevel2 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        // The as cast gives null instead of throwing when the parent scene is not a
        // WoodruffSceneLevel2.
        parentSceneType = parentScene as WoodruffSceneLevel2;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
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

                             //-------------------- BELL -----------------//
            case "TokenBell":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                    
                    // The shard is recorded before the check below. If the meat shard was already
                    // recorded, this same bell use completes the pair.
                    level2.SetOkBellShard();

                    // All three terms must hold. Example: the bell shard is set here, the meat
                    // shard was set earlier, and TokenUnderstanding is still locked, so the block
                    // runs. Once the token is unlocked, the first term keeps the block from
                    // running again.
                    if (!R.get.tokenManager.IsTokenUnlocked("TokenUnderstanding") && level2.okBellShard && level2.okMeatShard)
                    {
                        HideDialog();
                        HideMindMode();

                        CompleteObjective("GetAlong");
                        // The 1-second and 1.5-second waits space the objective and the token
                        // unlock, adding 2.5 seconds before EndActionToken.
                        yield return new WaitForSeconds(1f);

                        UnlockToken("TokenUnderstanding");
                        yield return new WaitForSeconds(1.5f);
                    }
                }
                else yield break;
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
