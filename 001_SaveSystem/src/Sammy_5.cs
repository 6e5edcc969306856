/*
 * Handles tokens given to Sammy in level 5. TokenThreeHunters plays an alternate dialog, and
 * records it on the level, only when the token was already used on Taina. Without that, and for
 * every other token, the matching dialog plays alone.
 */
using System.Collections;
using UnityEngine;

public class Sammy_5 : InteractiveCharacter
{

    TainaSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as TainaSceneLevel5;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {       
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenThreeHunters":

                if (level5.okThreeHuntersOnTaina)
                {
                    if (CheckPath(token + "_Alt")) yield break;

                    ShowDialogFrom(token + "_Alt", 0);
                    yield return WaitForStep();

                    // This flag later decides whether Taina's crater phone sequence plays the
                    // extra TokenPhone_Crater_End2 dialog.
                    level5.SetOkThreeHuntersOnSammy();
                }
                else
                {
                    if (CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }

                break;

            default:
                
                if (CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                break;
        }

        if (!shouldExit) EndActionToken();
    }
}
