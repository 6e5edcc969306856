/*
 * Gives Mike's replies to tokens; Mike is the one who opens the tent. The first "TokenTent" use,
 * while okTentOpen is still false, plays the tent dialogue, hides the dialogue and mind mode, and
 * calls level4.SetOkTentOpened. Once the flag is set, the same token plays "TokenTent_Opened"
 * instead. A true CheckPath exits before EndActionToken.
 */
using UnityEngine;
using System.Collections;

public class Mike_4 : InteractiveCharacter
{
    PeterSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel4;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenTent")
        {
            if (level4.okTentOpen)
            {
                if (CheckPath("TokenTent_Opened")) yield break;
                ShowDialogFrom("TokenTent_Opened", 0);
                yield return WaitForStep();
            }
            else
            {
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                HideDialog();
                HideMindMode();
                // The short pause after hiding the UI comes before the tent is opened in the
                // scene.
                yield return new WaitForSeconds(0.3f);
                level4.SetOkTentOpened();
                // Holds the coroutine for 2.25 s after opening the tent, before EndActionToken
                // runs.
                yield return new WaitForSeconds(2.25f);
            }
        }
        else
        {
            if (CheckPath(token)) yield break;
            ShowDialogFrom(token, 0);
            yield return WaitForStep();
        }
        
        EndActionToken();
    }
}
