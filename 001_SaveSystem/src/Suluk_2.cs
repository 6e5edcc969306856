/*
 * Resolves tokens given to this character. The language token plays its dialog and then calls
 * level2.SetOkLanguageOnSuluk. The understanding token and any other token only play their dialog.
 * In each case a true CheckPath ends the coroutine before EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Suluk_2 : InteractiveCharacter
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
                          //-------------- LANGUAGE ---------------//
            case "TokenLanguage":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();

                    // Called only after the dialog finishes, and only on the path where CheckPath
                    // returned false.
                    level2.SetOkLanguageOnSuluk();
                }
                else yield break;
                break;


            case "TokenUnderstanding":
                if (!CheckPath(token))
                {
                    ShowDialogFrom(token);
                    yield return WaitForStep();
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
